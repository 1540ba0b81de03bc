/*
 * A lazily created shared helper for flat-plane math. Both methods drop the y component before
 * measuring, so distance and direction lie on the XZ plane.
 */
using System;
using UnityEngine;

public class GameCommon
{
    private static GameCommon m_Instance = null;

    public static GameCommon Instance
    {
        get
        {
            if (m_Instance == null)
            {
                m_Instance = new GameCommon();
            }
            return m_Instance;
        }
    }

    /// <summary>
    /// Example: (0,5,0) to (3,1,4) gives 5.
    /// </summary>
    public float GetDistance(Vector3 from, Vector3 to)
    {
        from.y = 0;
        to.y = 0;
        return Vector3.Distance(from, to);
    }
    /// <summary>
    /// Example: (0,5,0) to (3,1,4) gives (0.6,0,0.8); equal flat positions give the zero vector.
    /// </summary>
    public Vector3 GetDirect(Vector3 from, Vector3 to)
    {
        from.y = 0;
        to.y = 0;
        Vector3 dir = to - from;
        dir.Normalize();
        return dir;


    }
}
