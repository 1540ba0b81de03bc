/*
 * Controls an NGUI slider used as a bar. Awake caches the slider's transform and its starting
 * local position, and ReInit refills and hides the bar. ShowUI reveals it, SetPosition and
 * SetPercent place and fill it, and LateUpdate turns it to match the main camera's facing.
 */
using UnityEngine;

public class HUD : MonoBehaviour 
{

    [HideInInspector]
    public Transform    BloodTrans;

    public UISlider Slider;
    [HideInInspector]
    public CharacterBase Character;
    [HideInInspector]
    public GameObject          CatchedGo;
    [HideInInspector]
    public Transform        CatchedTrans;

    private Vector3 m_bloodPos;
    void Awake()
    {
        CatchedGo      = this.gameObject;
        CatchedTrans   = this.transform;
        BloodTrans     = Slider.transform;
        m_bloodPos         = BloodTrans.localPosition;
    }

    public void ReInit()
    {
        Slider.value = 1;
        BloodTrans.gameObject.SetActive(false);
    }

    public void ShowUI()
    {
        if(!BloodTrans.gameObject.activeSelf)
            BloodTrans.gameObject.SetActive(true);
    }

    public void SetPosition(Vector3 pos)
    {
        // The input is scaled by 240 and added to the position saved in Awake, so (0, 0.5, 0)
        // lifts the bar 120 units.
        pos *= 240;
        BloodTrans.localPosition = pos + m_bloodPos;
    }

    public void SetPercent(long cur, long max)
    {
        // Casting both values to float keeps the fraction: 30 of 120 gives 0.25 rather than
        // integer 0.
        float percent = (float)cur / (float)max;
        Slider.value = percent;

    }

    void LateUpdate()
    {
        if (MainCamera.Instance == null)
            return;

        BloodTrans.forward = MainCamera.Instance.CatchedTrans.forward;
    }
}
