/*
 * Shows one skill in the upgrade list: its name, level text, icon, and an extra icon shown only
 * when the skill can be upgraded. Focus and Defocus switch the button's frame sprites and text
 * colors between focused and unfocused looks, with a separate set for skills that are not enabled.
 * updateView reapplies everything after the bound SkillBaseAttr changes and keeps the current
 * focus state. PlayEffect and StopEffect show or hide one effect that is created on first use and
 * reused afterwards.
 */
using UnityEngine;

public class SkillUpgradeCellView : MonoBehaviour
{
    private const string UNSELECTED_BG_NAME = "skill_img_frame_01";
    private const string SELECTED_BG_NAME = "skill_img_frame_02";
    /// <summary>
    /// The frame_03 and frame_04 sprites are the ones used for skills that are not enabled,
    /// whatever the constant names say.
    /// </summary>
    private const string ENABLED_BG_NAME = "skill_img_frame_03";
    private const string ENABLED_SELECTED_BG_NAME = "skill_img_frame_04";
    public UILabel Label_level;
    public UILabel Label_name;
    #region new skill sprite
    public UISprite Icon;
    public UISprite IconNew;
    #endregion
    private UIButton m_uiButton;
    /// <summary>
    /// Colors are given as 0 to 255 channel values divided by 255.
    /// </summary>
    private Color RED_NAME = new Color(201f / 255f, 17f / 255f, 14f / 255f);
    private Color BROWN_NAME = new Color(124f / 255f, 43f / 255f, 0f / 255f);

    private Color RED_LV = new Color(201f / 255f, 17f / 255f, 14f / 255f);
    private Color PINK_LV = new Color(244f / 255f, 0f / 255f, 97f / 255f);

    private Color GRAY = new Color(128f / 255f, 128f / 255f, 128f / 255f);
    private Color BLACK = new Color(69f / 255f, 69f / 255f, 69f / 255f);

    private bool m_isOnFocus;
    /// <summary>
    /// Stays -1 until a caller assigns it; it is only stored here.
    /// </summary>
    private int m_index = -1;

    private SkillBaseAttr m_skillBaseAttr;

    private Effect m_effect;

    public int Index { get { return m_index; } set { m_index = value; } }

    public SkillBaseAttr SkillAttr { get { return m_skillBaseAttr; } set { m_skillBaseAttr = value; } }

    /// <summary>
    /// Active skills show "Lv" plus the level at font size 22 and passive skills a localized note
    /// at size 18. Disabled skills show a localized notice instead.
    /// </summary>
    public void updateView()
    {
        if (null != m_skillBaseAttr)
        {
            Label_name.text = m_skillBaseAttr.SkillTable.name;

            if (m_skillBaseAttr.IsEnable)
            {
                if (m_skillBaseAttr.SkillTable.SkillType == (int)SkillType.Postive)
                {
                    Label_level.text = "Lv" +  m_skillBaseAttr.SkillLevel;
                    Label_level.fontSize = 22;
                }
                else if (m_skillBaseAttr.SkillTable.SkillType == (int)SkillType.Passive)
                {
                    Label_level.text = Localization.Get("NeedNotUpgrade");
                    Label_level.fontSize = 18;
                }
            }
            else
            {
                Label_level.text = Localization.Get("InvaildSkill");
            }
            #region new skill sprite
            IconNew.gameObject.SetActive(m_skillBaseAttr.IsCanUpgrade());
            #endregion
            if (null != m_skillBaseAttr.SkillTable.normal_icon_id)
            {
		        Icon.spriteName = m_skillBaseAttr.SkillTable.normal_icon_id;
            }
            // Defocus returns early unless the focus flag is set, so forcing it true makes the
            // unfocused look apply. Focus is then restored if the cell had it.
            bool lastIsOnFocus = m_isOnFocus;
            m_isOnFocus = true;
            
            Defocus();
            if (lastIsOnFocus)
            {
                Focus();
            }
        }
    }

    /// <summary>
    /// Does nothing when already focused. Enabled skills use the selected frame for every button
    /// state. Other skills use the frame_04 sprite, gray and black text and a black-tinted icon.
    /// </summary>
    public void Focus()
    {
        if (m_isOnFocus)
        {
            return;
        }

        m_isOnFocus = true;

        if (null != m_skillBaseAttr && m_skillBaseAttr.IsEnable)
        {
            m_uiButton.normalSprite = SELECTED_BG_NAME;
            m_uiButton.hoverSprite = SELECTED_BG_NAME;
            m_uiButton.pressedSprite = SELECTED_BG_NAME;

            Label_level.color = PINK_LV;
            Label_name.color = RED_NAME;
            #region unenable skill
            Icon.color = Color.white;
            #endregion
        }
        else
        {
            m_uiButton.normalSprite = ENABLED_SELECTED_BG_NAME;
            m_uiButton.hoverSprite = ENABLED_SELECTED_BG_NAME;
            m_uiButton.pressedSprite = ENABLED_SELECTED_BG_NAME;

            Label_level.color = GRAY;
            Label_name.color = BLACK;
            #region unenable skill
            Icon.color = Color.black;
            #endregion
        }
    }

    public void Defocus()
    {
        if (!m_isOnFocus)
        {
            return;
        }
        // Until Awake has cached m_uiButton, nothing changes and the focus flag stays set.
        if (m_uiButton == null)
        {
            return;
        }
        m_isOnFocus = false;

        // An unfocused enabled skill shows frame_01 normally and the selected frame on hover or
        // press.
        if (null != m_skillBaseAttr && m_skillBaseAttr.IsEnable)
        {
			
            m_uiButton.normalSprite = UNSELECTED_BG_NAME;
            m_uiButton.hoverSprite = SELECTED_BG_NAME;
            m_uiButton.pressedSprite = SELECTED_BG_NAME;

            Label_level.color = RED_LV;
            Label_name.color = BROWN_NAME;
            #region unenable skill
            Icon.color = Color.white;
            #endregion
        }
        else
        {
            m_uiButton.normalSprite = ENABLED_BG_NAME;
            m_uiButton.hoverSprite = ENABLED_SELECTED_BG_NAME;
            m_uiButton.pressedSprite = ENABLED_SELECTED_BG_NAME;

            Label_level.color = GRAY;
            Label_name.color = BLACK;
            #region unenable skill
            Icon.color = Color.black;
            #endregion
        }
    }

    private void Awake()
    {
        m_uiButton = GetComponent<UIButton>();
    }

    /// <summary>
    /// The effect is created once as a child of this object and is reactivated on later calls.
    /// </summary>
    public void PlayEffect()
    {
        if(m_effect == null)
        {
            m_effect = Effect.CreateEffect(8026026, Vector3.zero, CommonMethodMgr.UIScaleFit, Vector3.zero, gameObject, true, true, 0f, null);
        }

        m_effect.gameObject.SetActive(true);
        m_effect.Play();
    }

    public void StopEffect()
    {
        // Only hides the effect, keeping it for the next PlayEffect.
        if (m_effect != null)
        {
            m_effect.gameObject.SetActive(false);
        }
    }

    void Update()
    {

    }
}
