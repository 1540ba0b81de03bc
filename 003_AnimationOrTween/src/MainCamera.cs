/*
 * Singleton camera controller with two modes chosen by the static IsGodView flag, which JoyStick
 * also reads. God view uses a fixed rotation, a 9-degree field of view and a fixed offset from the
 * followed transform. Third-person view orbits behind that transform, waits, then chases back to a
 * rest offset. It can swing behind the transform on request, stay on the far side from a look
 * target, and pull forward when a ray hits tagged geometry. Awake claims the singleton and sets up
 * the lens through ChangeCameraView, and LateUpdate drives PositionUpdate each frame.
 */
using UnityEngine;

public class MainCamera : MonoBehaviour
{
    #region 常量属性
    /// <summary>
    /// This is the god-view camera's distance from the origin. With CameraRotate's 25.85 degree
    /// pitch, it gives a height of about 34.0 and a horizontal reach of about 70.2.
    /// </summary>
    private const float RealDistance = 78f;
    /// <summary>Max speed for generation of editor camera, when returned back to normal position</summary>
    const float MaxCameraChaseSpeed = 4f;
    /// <summary>
    /// At 0, the sideways offset PositionUpdate allows is always 0, so any lateral drift of the
    /// hero is flattened and raises m_shouldRotate.
    /// </summary>
    const float MaxShoulderViewRatioX = 0f;
    public static bool IsGodView = true;
    static Vector3 MaxShoulderViewDistance = new Vector3(4, 0, 11);
    /// <summary>
    /// Seconds the third-person camera stays idle before chasing again; Init sets 5 for battles and
    /// 0.1 otherwise.
    /// </summary>
    static float m_chaseWaitTime = 0.1f;
    /// <summary>
    /// Awake picks 45 for screen ratios below 1.49 and 50 otherwise.
    /// </summary>
    static float m_autoPlayAngle = 50;
    #endregion


    #region 成员属性
    public Vector3 CameraRotate = new Vector3(25.85f, 146.9f, 0);
    #region 给策划备注: 修改摄像机视角角度了
    public Vector3 NormalPosition = new Vector3(-38.3f, 35.1f, 58.5f);
    #endregion
    Vector3 m_3rdPresonViewCamPos = new Vector3(0, 2.3f, -8);
    Vector3 m_godViewCamPos = new Vector3(-45, 45, -45);

    Vector3 m_rotantAxisX = Vector3.up;
    Vector3 m_rotantAxisY = Vector3.right;

    float m_distance = 0.4f;

    bool m_init = true;

    [HideInInspector]
    public Transform CatchedTrans;
    [HideInInspector]
    public GameObject CatchedObject;
    private Transform m_mountPoint;

    float CameraChaseSpeed;
    static MainCamera m_self;
    bool m_normalling;                          // if is needed to play normal
    bool m_chasing;                             // is doing SmoothDamp
    float m_shoulderViewDistance;               // m_shoulderViewDistance = NormalPosition - 0.5f;
    float m_lastDistance;
    Vector3 m_realPosition;
    float m_lastPosZ;
    float m_lastPosX;
    float m_timer;
    bool m_shouldRotate;
    bool m_stillCamara;
    bool m_isBattle;
    Camera m_catchedCam;
    bool m_isManuallyRotate;
    Transform m_lookTarget;
    bool m_isLookTarget;
    bool m_enemyShot;
    #endregion

    #region 成员方法
    public static MainCamera Instance
    {
        get { return m_self; }
    }

    public Transform MountPoint
    {
        get { return m_mountPoint; }
        set { m_mountPoint = value; }
    }
    public Camera Camera
    {
        get { return m_catchedCam; }
    }

    /// <summary>
    /// Setting m_init makes the next PositionUpdate snap to the rest offset. While m_stillCamara is
    /// true, the chase step is skipped and the clamped relative offset is held instead.
    /// </summary>
    public void Init(bool isBattle)
    {
        m_init = true;
        m_chasing = false;
        m_stillCamara = true;
        m_isManuallyRotate = false;
        if (isBattle)
        {
            m_chaseWaitTime = 5.0f;
        }
        else
        {
            m_chaseWaitTime = 0.1f;
        }
    }

    void Awake()
    {
        // A newer camera wins: the previous instance's GameObject is destroyed before this one
        // takes the singleton.
        if (m_self != null)
        {
            if (m_self.gameObject != null)
            {
                Destroy(m_self.gameObject);
            }
            m_self = null;
        }
        m_self = this;
        CatchedTrans = transform;
        CatchedObject = gameObject;
        m_catchedCam = GetComponent<Camera>();

        if (GlobalMacro.screenRatio < 1.49f)
        {
            m_autoPlayAngle = 45;
        }
        else
        {
            m_autoPlayAngle = 50;
        }

        // This must follow GetComponent, because ChangeCameraView writes to the cached Camera.
        ChangeCameraView(m_distance);
    }

    private void SetAudioSource()
    {

    }

    /// <summary>
    /// Changes the camera view.
    /// </summary>
    /// <param name="distance">Distance.[0.0f ==> 1.0f] == [90 ==> 180]</param>
    /// <param name="resetAngle">If set to <c>true</c> reset angle.</param>
    public void ChangeCameraView(float distance, bool resetAngle = true)
    {
        if (IsGodView)
        {
            CatchedTrans.localEulerAngles = CameraRotate;
            m_catchedCam.nearClipPlane = 5;
            m_catchedCam.farClipPlane = 220;
            m_catchedCam.fieldOfView = 9;

            Vector3 pos = Vector3.zero;
            pos.z = (0.5f - distance) * 100;

            // Places the camera on a sphere from its pitch and yaw; yaw 146.9 gives x of about
            // 58.8 and z of about -38.3. Once a mount point exists, PositionUpdate replaces this
            // position each frame with NormalPosition plus the mount point's position.
            m_godViewCamPos.y = RealDistance * Mathf.Sin(CatchedTrans.localEulerAngles.x * Mathf.Deg2Rad);

            float ydistance = -RealDistance * Mathf.Cos(CatchedTrans.localEulerAngles.x * Mathf.Deg2Rad);

            m_godViewCamPos.x = ydistance * Mathf.Cos(CatchedTrans.localEulerAngles.y * Mathf.Deg2Rad);
            m_godViewCamPos.z = ydistance * Mathf.Sin(CatchedTrans.localEulerAngles.y * Mathf.Deg2Rad);

            CatchedTrans.position = m_godViewCamPos;
        }
        else
        {
            m_catchedCam.nearClipPlane = 1;
            m_catchedCam.farClipPlane = 300;
            m_catchedCam.fieldOfView = 46;

            // The 2.8 radius gives a distance of about 7.10 and a height of about 1.20, so the
            // rest offset is near (0, 1.20, -7.10). The shoulder distance then becomes about 6.70
            // and the far limit -12.10.
            float radious = 2.8f;
            if (radious < 2.5f) radious = 2.5f;

            float temp = Mathf.Cos(15 * Mathf.Deg2Rad) * radious;
            float realDistance = temp / Mathf.Tan(23 * Mathf.Deg2Rad) + Mathf.Sin(15 * Mathf.Deg2Rad) * radious;

            m_3rdPresonViewCamPos.z = -realDistance;
            m_3rdPresonViewCamPos.y = realDistance * Mathf.Tan(23 * Mathf.Deg2Rad) * 0.4f;

            NormalPosition = m_3rdPresonViewCamPos;

            m_shoulderViewDistance = NormalPosition.magnitude - 0.5f;
            MaxShoulderViewDistance.z = NormalPosition.z - 5.0f;

            m_chasing = true;

            m_isLookTarget = false;
            m_lookTarget = null;
        }
    }

    /// <summary>
    /// Restores the third-person lens and restarts the chase without moving the camera.
    /// </summary>
    public void Reset()
    {
        m_catchedCam.nearClipPlane = 1;
        m_catchedCam.farClipPlane = 300;
        m_catchedCam.fieldOfView = 46;
        m_chasing = true;
    }

    public void PositionUpdate()
    {
        // Follows the current hero when no mount point was set, and does nothing while neither
        // exists.
        if (m_mountPoint == null && Player.Instance.CurHero != null)
        {
            m_mountPoint = Player.Instance.CurHero.transform;
        }

        if (m_mountPoint == null)
        {
            return;
        }

        if (IsGodView)
        {
            CatchedTrans.position = NormalPosition + m_mountPoint.position;
        }
        else
        {
            // While idle, the timer counts up; once it passes m_chaseWaitTime, the chase restarts
            // and the battle flag clears.
            if (!m_chasing)
            {
                m_timer += Time.deltaTime;

                if (m_timer > m_chaseWaitTime)
                {
                    m_timer = 0;
                    CameraChaseSpeed = 0f;
                    m_chasing = true;
                    m_isBattle = false;
                }
            }

            bool shouldRotateToHoldUpMonster = false;
            bool rotateComplete = false;
            // Distance from the followed transform to the camera's pre-collision position, used as
            // the orbit radius below.
            Vector3 currentViewDirection = m_realPosition - m_mountPoint.position;
            float distance = currentViewDirection.magnitude;

            if (m_shouldRotate)
            {
                Vector3 relativePosition = CatchedTrans.InverseTransformDirection(currentViewDirection);
                // Automatic rotation stops once the sideways offset shrinks compared with the
                // previous frame.
                if (Mathf.Abs(relativePosition.x) < Mathf.Abs(m_lastPosX))
                {
                    m_shouldRotate = false;
                }
            }

            bool normalling = false;

            float angle = m_mountPoint.eulerAngles.y - CatchedTrans.eulerAngles.y;
            // Wraps the yaw difference into -180..180: a hero yaw of 10 and a camera yaw of 350
            // give -340, which becomes 20.
            if (angle > 180)
            {
                angle -= 360;
            }
            else if (angle < -180)
            {
                angle = 360 + angle;
            }

            float angleTemp = angle;

            // Manual rotation this frame suppresses automatic turning. The flag is cleared at the
            // end of each call, so RotateCamera must keep being called to hold it.
            if (m_isManuallyRotate)
            {

            }
            else if (m_isLookTarget)
            {
                Vector3 temp = m_mountPoint.position - m_lookTarget.position;
                temp.y = 0;

                // This acts only when the target is more than 5 units away horizontally. The
                // camera eases to the side of the hero opposite the target, at the current radius
                // and height. It then faces the hero on the flat and is pitched to 15 degrees.
                if (temp.sqrMagnitude > 25)
                {
                    Vector3 position = m_mountPoint.position + temp.normalized * distance;
                    position.y = CatchedTrans.position.y;
                    CatchedTrans.position = Vector3.Lerp(CatchedTrans.position, position, 3f * Time.deltaTime);

                    position = m_mountPoint.position - CatchedTrans.position;
                    position.y = 0;
                    CatchedTrans.forward = position;

                    position = CatchedTrans.localEulerAngles;
                    position.x = 15;
                    CatchedTrans.localEulerAngles = position;
                }
            }
            else if (m_normalling)
            {
                // The camera snaps when the remaining yaw is under 600 degrees per second of frame
                // time. Otherwise it turns by angle times 15 times deltaTime, so 40 degrees at 60
                // fps steps 10 degrees.
                if (Mathf.Abs(angle) < 600 * Time.deltaTime)
                {
                    CatchedTrans.RotateAround(m_mountPoint.position, m_rotantAxisX, angle);
                    rotateComplete = true;
                }
                else
                {
                    CatchedTrans.RotateAround(m_mountPoint.position, m_rotantAxisX, angle * 15 * Time.deltaTime);
                }
            }
            else if (m_shouldRotate && !shouldRotateToHoldUpMonster)
            {
                if ((normalling && !shouldRotateToHoldUpMonster) || (shouldRotateToHoldUpMonster && Mathf.Abs(angle) > m_autoPlayAngle))
                {
                    if (shouldRotateToHoldUpMonster)
                    {
                        if (angle > 0)
                        {
                            angle -= m_autoPlayAngle;
                        }
                        else
                        {
                            angle += m_autoPlayAngle;
                        }
                    }
                    if (angle > 90)
                    {
                        angle = 180 - angle;
                    }
                    else if (angle < -90)
                    {
                        angle = -180 - angle;
                    }
                    if (angle > 60)
                    {
                        angle = 60;
                    }
                    else if (angle < -60)
                    {
                        angle = -60;
                    }
                    angle *= 0.4f;
                    angle *= Time.deltaTime;

                    if (Mathf.Abs(angle) > Mathf.Abs(angleTemp))
                    {
                        angle = angleTemp;
                    }

                    CatchedTrans.RotateAround(m_mountPoint.position, m_rotantAxisX, angle);
                }
            }

            // On a fresh start or while recentring, the rest offset is applied in camera space.
            // Its depth is the far limit on a fresh start and the last depth while recentring, and
            // sideways tracking is reset.
            if (m_init || m_normalling)
            {
                Vector3 position = NormalPosition;
                if (m_normalling)
                {
                    position.z = m_lastPosZ;
                }
                else
                {
                    position.z = MaxShoulderViewDistance.z;
                    m_lastPosZ = position.z;
                }
                CatchedTrans.position = CatchedTrans.TransformDirection(position) + m_mountPoint.position;
                m_realPosition = CatchedTrans.position;
                m_lastPosX = 0;
                m_shouldRotate = false;
            }
            else
            {
                // Expresses the hero-to-camera vector in camera axes, so depth and sideways drift
                // can be clamped separately.
                Vector3 relativePosition = CatchedTrans.InverseTransformDirection(currentViewDirection);
                float viewRatio = -relativePosition.z * MaxShoulderViewRatioX;

                if (relativePosition.x > viewRatio)
                {
                    m_shouldRotate = true;
                    relativePosition.x = viewRatio;
                }
                else if (relativePosition.x < -viewRatio)
                {
                    m_shouldRotate = true;
                    relativePosition.x = -viewRatio;
                }
                m_lastPosX = relativePosition.x;

                if (m_chasing && !m_stillCamara)
                {
                    m_lastPosZ = relativePosition.z;
                    Vector3 movement = CatchedTrans.TransformDirection(NormalPosition) + m_mountPoint.position - m_realPosition;
                    // The step length per second is the gap between the current radius and the
                    // shoulder distance. A radius of 9 against 6.7 moves about 0.038 per frame at
                    // 60 fps, and the step shrinks toward nothing as the gap closes.
                    distance -= m_shoulderViewDistance;
                    distance = Mathf.Abs(distance);
                    CameraChaseSpeed += 0.3f * Time.deltaTime;
                    if (CameraChaseSpeed > 1.0f)
                    {
                        CameraChaseSpeed = 1;
                    }

                    Vector3 temp = movement.normalized * distance * Time.deltaTime;

                    // A step that would overshoot snaps to the rest offset and ends the chase,
                    // which restarts the idle timer.
                    if (temp.sqrMagnitude < movement.sqrMagnitude)
                    {
                        CatchedTrans.position = temp + m_realPosition;
                    }
                    else
                    {
                        CatchedTrans.position = movement + m_realPosition;
                        m_lastPosZ = NormalPosition.z;
                        m_chasing = false;
                    }
                }
                else
                {
                    if (shouldRotateToHoldUpMonster || m_isBattle)
                    {
                        // z is negative behind the hero, so lowering m_lastPosZ backs the camera
                        // away at 4 units per second during battle.
                        m_lastPosZ -= Time.deltaTime * 4f;
                    }
                    if (relativePosition.z < m_lastPosZ)
                    {
                        m_lastPosZ = relativePosition.z;
                    }
                    // Depth stays between the far limit and the rest depth; with the third-person
                    // defaults above, that is between -12.10 and -7.10.
                    if (m_lastPosZ < MaxShoulderViewDistance.z)
                    {
                        m_lastPosZ = MaxShoulderViewDistance.z;
                    }
                    else if (m_lastPosZ > NormalPosition.z)
                    {
                        m_lastPosZ = NormalPosition.z;
                    }
                    relativePosition.y = NormalPosition.y;
                    relativePosition.z = m_lastPosZ;
                    CatchedTrans.position = CatchedTrans.TransformDirection(relativePosition) + m_mountPoint.position;
                }
                // Saved before the collision adjustment, so the next frame works from the
                // unobstructed position.
                m_realPosition = CatchedTrans.position;
            }

            Vector3 start = m_mountPoint.position;
            start.y += 1.6f;
            Vector3 direction = CatchedTrans.position - start;
            float rayDistance = direction.magnitude;
            // The ray starts 1.6 above the hero and is moved 0.4 toward the camera. Its length is
            // cut by the same 0.4, so it ends at the camera.
            start += direction * (0.4f / rayDistance);
            RaycastHit hit;

            int layer = (1 << LayerMask.NameToLayer("Scene"));
            // NameToLayer returns -1 for an unknown name; masking with 31 keeps the shift in
            // range.
            layer |= 1 << (LayerMask.NameToLayer("CameraBlock") & 31);

            Debug.DrawRay(start, direction);
            if (Physics.Raycast(start, direction, out hit, rayDistance - 0.4f, layer))
            {
                // Only the Portal, Airwall and CameraBlock tags move the camera; other hits just
                // restore a near plane of 1.
                if (hit.collider.tag == "Portal" || hit.collider.tag == "Airwall" || hit.collider.tag == "CameraBlock")
                {
                    // 9.61 is 3.1 squared. A hit closer than 3.1 still places the camera 3.1 along
                    // the ray with a near plane of 2; otherwise the camera sits on the hit point.
                    if ((hit.point - start).sqrMagnitude < 9.61f)
                    {
                        if (m_catchedCam.nearClipPlane != 2)
                        {
                            m_catchedCam.nearClipPlane = 2;
                        }
                        CatchedTrans.position = start + direction * (3.1f / rayDistance);
                    }
                    else
                    {
                        if (m_catchedCam.nearClipPlane != 1)
                        {
                            m_catchedCam.nearClipPlane = 1;
                        }
                        CatchedTrans.position = hit.point;
                    }
                }
                else
                {
                    if (m_catchedCam.nearClipPlane != 1)
                    {
                        m_catchedCam.nearClipPlane = 1;
                    }
                }
            }
            else
            {
                if (m_catchedCam.nearClipPlane != 1)
                {
                    m_catchedCam.nearClipPlane = 1;
                }
            }
            m_init = false;
            if (rotateComplete)
            {
                // Recentring ends only after the snap branch above has completed the turn.
                m_normalling = false;
            }

            m_isManuallyRotate = false;

        }
    }

    public void RotateCamera(float angleX, float angleY)
    {
        if (m_isLookTarget)
        {
            return;
        }

        // Starting from the pre-collision position keeps the orbit radius from shrinking each time
        // a wall pulls the camera in.
        CatchedTrans.position = m_realPosition;

        CatchedTrans.RotateAround(m_mountPoint.position, m_rotantAxisX, angleX);
        angleY = -angleY;
        // Pitch is kept within 8..22 degrees: at a pitch of 20, a request to add 5 is cut to 2.
        float xAngle = CatchedTrans.localEulerAngles.x + angleY;

        if (xAngle > 22)
        {
            angleY = 22 - CatchedTrans.localEulerAngles.x;
        }
        else if (xAngle < 8)
        {
            angleY = 8 - CatchedTrans.localEulerAngles.x;
        }

        Vector3 right = CatchedTrans.TransformDirection(m_rotantAxisY);
        // Pitch turns about the camera's own right axis through the hero, after the yaw about
        // world up.
        CatchedTrans.RotateAround(m_mountPoint.position, right, angleY);
        m_realPosition = CatchedTrans.position;

        m_isManuallyRotate = true;
    }

    public void EnterBossMode(float height, Transform target)
    {
        // Uses the same distance formula as the third-person setup, with height as the radius. A
        // height of 4 gives about 10.14, so the rest depth becomes -10.14 while the height keeps
        // its earlier value.
        float temp = Mathf.Cos(15 * Mathf.Deg2Rad) * height;
        float realDistance = temp / Mathf.Tan(23 * Mathf.Deg2Rad) + Mathf.Sin(15 * Mathf.Deg2Rad) * height;

        m_3rdPresonViewCamPos.z = -realDistance;
        NormalPosition = m_3rdPresonViewCamPos;

        m_shoulderViewDistance = NormalPosition.magnitude - 0.5f;
        // The far limit keeps whichever depth is farther back.
        MaxShoulderViewDistance.z = MaxShoulderViewDistance.z < NormalPosition.z ? MaxShoulderViewDistance.z : NormalPosition.z;

        m_chasing = true;

        if (target != null)
            return;
    }

    public void QuitBossMode()
    {
        // Rebuilds the view for the current mode. Init(true) then applies the 5 second battle wait
        // and snaps to the rest offset on the next frame.
        ChangeCameraView(0, false);

        Init(true);

        m_enemyShot = true;

    }

    /// <summary>
    /// In god view CameraRotate is applied after positioning every frame; the third-person view
    /// keeps the rotation set during PositionUpdate.
    /// </summary>
    void LateUpdate()
    {
        PositionUpdate();
        if (IsGodView)
        {
            CatchedTrans.localEulerAngles = CameraRotate;
        }
    }

    public void Normal()
    {
        // Requests recentring; PositionUpdate swings the camera behind the followed transform and
        // clears this flag once the turn completes.
        m_normalling = true;
    }

    #endregion
}
