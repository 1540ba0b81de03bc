/*
 * Reports the player's first entry into this trigger collider to SceneMapManager.InWaypoint;
 * mTriggered blocks any later entries, so the report happens at most once per instance.
 */
using UnityEngine;

/// <summary>
/// 场景路点
/// </summary>
public class SceneWaypoint : MonoBehaviour
{    
    /// <summary>
    /// 是否触发了该路点
    /// </summary>
    private bool mTriggered = false;

    void OnTriggerEnter(Collider other)
    {
        if (SceneMapManager.IsPlayerInCollider(other) && !mTriggered)
        {
            SceneMapManager.InWaypoint();
            mTriggered = true;
        }
    }
}
