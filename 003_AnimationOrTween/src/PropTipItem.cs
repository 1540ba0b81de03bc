/*
 * Keeps a prop tip's sprite and label facing the same way as the main camera every frame, and
 * destroys the tip one second after InitWindow starts its countdown.
 */
using UnityEngine;

using System.Collections;

public class PropTipItem : MonoBehaviour
{
    public UISprite TipSprite;
    public UILabel  TipLabel;
    public void InitWindow()
    {
        StartCoroutine(WaitDestroy());
    }
    void LateUpdate()
    {
        if(MainCamera.Instance == null)
        {
            return;
        }

        TipLabel.transform.forward = MainCamera.Instance.CatchedTrans.forward;
        TipSprite.transform.forward = MainCamera.Instance.CatchedTrans.forward;
    }
    IEnumerator WaitDestroy()
    {
        yield return new WaitForSeconds(1.0f);

        Destroy(this.gameObject);
    }
}
