/*
 * Pops up a tooltip for one skill showing its name and description. For a skill that is not
 * enabled, it also shows its open level or another localized prompt. Show fills the texts and
 * plays a short scale-up tween at the given position, and clicking the touch layer hides the
 * tooltip.
 */
using UnityEngine;

public class SkillUpgradeTipsView : MonoBehaviour
{
    public GameObject TouchLayer;
    public GameObject Container;
    public UILabel Title;
    public UILabel Desc;
    public UILabel Tips;

    private SkillBaseAttr m_cursba;

    public SkillBaseAttr SkillAttr { get { return m_cursba; } set { m_cursba = value; } }

    // Loss focus to disappear
    public void Show(float x, float y, float z)
    {
        // The tooltip becomes visible even with no skill assigned, and in that case the texts are
        // left as they were.
        gameObject.SetActive(true);

        if (null != m_cursba)
        {
            if (m_cursba.IsEnable)
            {
                Title.text = m_cursba.SkillTable.name + " Lv." + m_cursba.SkillLevel;
                Desc.text = m_cursba.SkillTable.description;
				Tips.gameObject.SetActive (false);
            }
            else
            {
                Title.text = m_cursba.SkillTable.name;
                Desc.text = m_cursba.SkillTable.description + "\n";
				Tips.gameObject.SetActive (true);

				int jobId = m_cursba.SkillTable.CharClass;
				Hero hero = Player.Instance.GetSpecificHero(jobId);
				// The open-level tip appears only for a hero that exists and whose enable
				// attribute is above zero; otherwise the other prompt is shown.
				if(hero != null && hero.CharacterAttribute.GetValue((int)ACTOR_ATTR_ID.ACTOR_ATTR_ISENABLE) > 0)
                    Tips.text = m_cursba.SkillTable.OpenLevel + Localization.Get("WhenOpen");
                else
                    Tips.text = Localization.Get("PleaseBuyCharacter");
            }

            Container.transform.localPosition = new Vector3(x, y, z);
            // The container starts at half size and grows to full size over 0.1 seconds.
            Container.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
            TweenScale ts = TweenScale.Begin(Container, 0.1f, Vector3.one);
            ts.method = UITweener.Method.BounceIn;
        }
    }

    /// <summary>
    /// The parameter exists only to match the click callback signature.
    /// </summary>
    public void Hide(GameObject obj)
    {
        gameObject.SetActive(false);
    }

    // Use this for initialization
    void Start()
    {
        UIEventListener.Get(TouchLayer).onClick = Hide;
    }

    // Update is called once per frame
    void Update()
    {

    }
}
