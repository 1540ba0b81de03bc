using UnityEngine;

/// <summary>
/// On-screen arrow around the hero pointing at an off-screen enemy (TargetT) or, for the "go" sign,
/// at a fixed point such as the next trigger.
/// </summary>
public class EnemyTip : MonoBehaviour
{
    public Transform TargetT;
    public Vector3 TargetPosition;

    /// <summary>
    /// Sits 150 units from its parent's centre in the target's screen direction, turned to face it.
    /// </summary>
    public void Update()
    {
        if (Camera.main == null || Player.Instance.CurHero == null)
            return;

        Vector3 target = TargetT != null ? TargetT.position : TargetPosition;
        Vector3 dir = Camera.main.WorldToScreenPoint(target) - Camera.main.WorldToScreenPoint(Player.Instance.CurHero.CatchedTrans.position);
        dir.z = 0;

        transform.localPosition = dir.normalized * 150;
        transform.localEulerAngles = new Vector3(0, 0, Mathf.Atan2(dir.y, dir.x) * Mathf.Rad2Deg);
    }
}
