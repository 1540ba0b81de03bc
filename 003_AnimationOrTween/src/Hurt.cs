/*
 * Runs a floating number label. Awake caches the object, transform and UILabel and parks the label
 * at local (0, 500, 0) with unit scale. The caller sets m_fromPos and calls Init, which finds or
 * adds alpha, position and scale tweens. Init sets them to rise 50 units, shrink to 0.8 and fade
 * out over 2 seconds, and it destroys the object when the fade ends. ChangeData fills the text and
 * picks a colour by HurtType.
 */
using UnityEngine;

/// <summary>
/// combat type
/// </summary>
public enum HurtType
{
    Physical,
    Mgic,
    TrueHurt,
    Cure,
    EnergRecover
}

/// <summary>
/// Combat numerical times
/// </summary>
public class Hurt : MonoBehaviour {
    /// <summary>
    /// Cache transform
    /// </summary>
    [HideInInspector]
    public Transform m_Cash_transform;
    /// <summary>
    /// Cache gameobject
    /// </summary>
    [HideInInspector]
    public GameObject m_Cash_gameobject;
    [HideInInspector]
    public UILabel m_Cash_Label;

    [HideInInspector]
    public Vector3 m_fromPos;
    private Camera mainCamera;

    TweenAlpha m_tweAlpha;//Transparency imitation
    TweenPosition m_twePosition;//Position of imitation
    TweenScale m_tweScale;//Zoom imitation


    private Vector3 sourcePosition;// Initial position
    private Vector3 targetPosition;// End position
    //Colour of optional

    private Color[] colors = new Color[]    
    {
        Color.red,
        Color.yellow,
        Color.blue,
        Color.green,
        Color.white
    };


    void Awake()
    {
        m_Cash_gameobject = this.gameObject;
        m_Cash_transform = this.transform;
        m_Cash_Label = this.GetComponent<UILabel>();
        m_Cash_transform.localPosition = new Vector3(0, 500, 0);
        m_Cash_transform.localScale = Vector3.one;
    }

    public void Init()
    {
        m_tweAlpha = m_Cash_Label.transform.GetComponent<TweenAlpha>();
        // Reusing an existing tween keeps repeated Init calls from stacking duplicate components.
        if (m_tweAlpha == null) m_tweAlpha = m_Cash_Label.gameObject.AddComponent<TweenAlpha>();
        m_twePosition = m_Cash_Label.transform.GetComponent<TweenPosition>();
        if (m_twePosition == null) m_twePosition = m_Cash_Label.gameObject.AddComponent<TweenPosition>();
        m_tweScale = m_Cash_Label.transform.GetComponent<TweenScale>();
        if (m_tweScale == null) m_tweScale = m_Cash_Label.gameObject.AddComponent<TweenScale>();

        m_twePosition.from = m_fromPos;
        m_twePosition.to = new Vector3(m_fromPos.x, m_fromPos.y + 50, m_fromPos.z);

        m_tweScale.from = Vector3.one;
        m_tweScale.to = new Vector3(0.8f, 0.8f, 0.8f);

        m_tweAlpha.from = 1;
        m_tweAlpha.to = 0;
        m_tweAlpha.duration = 2;

        // onDestroy removes the whole GameObject, so the label lasts only as long as the fade.
        m_tweAlpha.AddOnFinished(new EventDelegate.Callback(onDestroy));
    }

    public void ChangeData(int hurt, Vector3 position, Camera mainCamera, HurtType type, bool crit = false)
    {
        this.mainCamera = mainCamera;
        // A hurt of 35 shows as -35.
        m_Cash_Label.text = crit ? "-" + hurt.ToString() : "-" + hurt.ToString();
        // The colors array holds one entry per HurtType in enum order, and the enum's integer
        // value indexes it. Cure is the fourth member (index 3), so it draws green.
        m_Cash_Label.color = colors[(int)type];
    }

    void Update()
    {

    }

    /// <summary>
    /// UI position conversion algorithm has NGUI conversion
    /// </summary>
    /// <param name="position">World position</param>
    /// <returns></returns>
    private Vector3 WorldToScreenPosition(Vector3 position)
    {
        // Projects a world point to screen pixels with the camera passed to ChangeData, then back
        // into the NGUI camera's world space. ChangeData must have run first.
        return UICamera.currentCamera.ScreenToWorldPoint(mainCamera.WorldToScreenPoint(position));
    }
    public void onDestroy()
    {
        Destroy(m_Cash_gameobject);
    }

}
