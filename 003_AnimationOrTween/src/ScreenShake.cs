/*
 * Shakes the camera it sits on by adding a per-axis offset to its local position each LateUpdate,
 * moving each axis with non-zero amplitude back and forth between plus and minus that amplitude.
 * StartShake sets amplitudes, speeds and a zero-crossing budget, then starts the motion;
 * LateUpdate spends the budget and stops when it runs out. Instance exposes the newest component,
 * since each Awake destroys any earlier one.
 */
using UnityEngine;

[UnityEngine.RequireComponent(typeof(Camera))]
public class ScreenShake : MonoBehaviour
{
    private float MagX;					//在X轴振荡初始幅度
    private float MagY;					//在Y轴振荡初始幅度
    private float MagZ;					//在Z轴振荡初始幅度
    private float Duration;				//振荡持续时间
    private float CycleTime;			//振荡周期时间
    private float Resistance;			//阻尼力，为-Speed
    private int m_cycles;				//总振荡次数
    private int m_currentCycle;			//当前周期次数
    private float m_timeLapsed;			//经过的时间
    private Transform m_trans;
    private bool m_willStop;			//是否将要停止振荡
    private bool m_started;				//是否开启

    private Vector3 m_camPosition = Vector3.zero;				//相机原始位置
    private Vector3 m_mag = Vector3.zero;						//当前幅度
    private Vector3 m_speed = Vector3.zero;						//当前速度

    private static ScreenShake m_self = null;
    public static ScreenShake Instance
    {
        get
        {
            return m_self;
        }
    }
    void Awake()
    {
        // Removes this component at once if the object has no Camera.
        if (GetComponent<Camera>() == null)
        {
            DestroyImmediate(this);
        }

        // The older instance is destroyed immediately, so Instance always refers to the most
        // recently awakened component.
        if (m_self != null)
        {
            DestroyImmediate(m_self);
        }

        m_timeLapsed = 0;
        m_trans = base.transform;

        m_self = this;
    }
    void LateUpdate()
    {
        float dt = Time.deltaTime;

        if (!m_started)
        {
            return;
        }

        bool hasEnded = false;
        m_timeLapsed += dt;

        //如果X轴振荡开启
        if (MagX > 0)
        {
            // The offset advances by speed * dt; a value past +MagX is mirrored back to MagX minus
            // the overshoot and speed becomes Resistance - speed, and past -MagX likewise. The
            // loop repeats in case one large step overshoots again. Example: MagX 0.2, speed 1, dt
            // 0.05, offset 0.18 gives 0.23, folded to 0.17 with speed -1 when Resistance is 0.
            bool finished = true;
            float old = m_mag.x;
            m_mag.x += m_speed.x * dt;
            while (finished)
            {
                // A sign change, or touching zero, since the previous value uses up one crossing;
                // since m_mag starts at zero, the first frame always counts.
                if (old * m_mag.x <= 0)
                {
                    m_cycles--;
                    hasEnded = true;
                }
                finished = false;
                if (m_mag.x > 0 && m_mag.x >= MagX)
                {
                    m_speed.x = Resistance - m_speed.x;
                    m_mag.x = MagX - (m_mag.x - MagX);
                    old = MagX;
                    finished = true;
                }
                else if (m_mag.x < 0 && m_mag.x <= -MagX)
                {
                    m_speed.x = -m_speed.x - Resistance;
                    m_mag.x = -MagX - (m_mag.x + MagX);
                    old = -MagX;
                    finished = true;
                }
            }
        }
        
        //如果Y轴振荡开启
        if (MagY > 0)
        {
            bool finished = true;
            float old = m_mag.y;
            m_mag.y += m_speed.y * dt;
            while (finished)
            {
                // The !hasEnded guard means y and z decrement only when no earlier axis already
                // did this frame.
                if (old * m_mag.y <= 0 && !hasEnded)
                {
                    m_cycles--;
                    hasEnded = true;
                }
                finished = false;
                if (m_mag.y > 0 && m_mag.y >= MagY)
                {
                    m_speed.y = Resistance - m_speed.y;
                    m_mag.y = MagY - (m_mag.y - MagY);
                    old = MagY;
                    finished = true;
                }
                else if (m_mag.y < 0 && m_mag.y <= -MagY)
                {
                    m_speed.y = -m_speed.y - Resistance;
                    m_mag.y = -MagY - (m_mag.y + MagY);
                    old = -MagY;
                    finished = true;
                }
            }
        }
        //如果Z轴振荡开启
        if (MagZ > 0)
        {
            bool finished = true;
            float old = m_mag.z;
            m_mag.z += m_speed.z * dt;
            while (finished)
            {
                if (old * m_mag.z <= 0 && !hasEnded)
                {
                    m_cycles--;
                    hasEnded = true;
                }
                finished = false;
                if (m_mag.z > 0 && m_mag.z >= MagZ)
                {
                    m_speed.z = Resistance - m_speed.z;
                    m_mag.z = MagZ - (m_mag.z - MagZ);
                    old = MagZ;
                    finished = true;
                }
                else if (m_mag.z < 0 && m_mag.z <= -MagZ)
                {
                    m_speed.z = -m_speed.z - Resistance;
                    m_mag.z = -MagZ - (m_mag.z + MagZ);
                    old = -MagZ;
                    finished = true;
                }
            }
        }

        // When the budget is spent, shaking stops and the offset is zeroed before the final add
        // below.
        if (m_cycles <= 0)
        {
            m_started = false;
            m_mag = Vector3.zero;
        }
        // The offset is rotated into world space and added to the current local position.
        m_trans.localPosition += m_trans.TransformDirection(m_mag);
    }
    //开启镜头振动
    public void StartShake(ScreenShakeAttr attr)
    {
        StartShake(attr.Amplitude.x, attr.Amplitude.y, attr.Amplitude.z, attr.Duration, attr.CycleTime, attr.Resistant);
    }
    public void StartShake(float magX, float magY, float magZ, float duration, float cycleTime, float resistance)
    {
        // An all-zero amplitude returns early, leaving any running shake unchanged.
        if (magX == 0.0f && magY == 0.0f && magZ == 0.0f)
        {
            return;
        }

        // Amplitudes are stored as absolute values, but the speeds below use the signed inputs, so
        // a negative amplitude starts that axis moving in the negative direction.
        MagX = Mathf.Abs(magX);
        MagY = Mathf.Abs(magY);
        MagZ = Mathf.Abs(magZ);
        Duration = duration;
        CycleTime = cycleTime;
        Resistance = resistance;
        // Speed covers 2 * amplitude per cycleTime, the full swing between the bounds; e.g. magX
        // 0.2 and cycleTime 0.1 give 4 units per second.
        m_speed.x = 2f * magX / cycleTime;
        m_speed.y = 2f * magY / cycleTime;
        m_speed.z = 2f * magZ / cycleTime;
        // Example: duration 0.5 and cycleTime 0.1 give 5 + 1 = 6 zero crossings before stopping.
        m_cycles = Mathf.RoundToInt(duration / cycleTime) + 1;
        m_currentCycle = 0;
        m_timeLapsed = 0;

        m_started = true;
        m_willStop = false;
        m_mag = Vector3.zero;
    }

}
