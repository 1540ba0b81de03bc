/*
 * Shows one hero as a list cell: level, name, fighting power and avatar, plus a focus background
 * and an upgrade effect. The owner assigns HeroData and JobID, then calls UpdateView, which reads
 * everything from the hero's attributes at that moment.
 */
using UnityEngine;

public class CharItemView : MonoBehaviour {

	public UILabel	Level;
	public UISprite	Avatar;
	public GameObject	SeleTag;
	public UILabel Name;
	public UILabel PowerValue;
	public UILabel PowerLabel;
	public GameObject SeleBg;


	private Effect m_effect;
	private Hero m_hero;
	private int m_jobID;
	Color BROWN = new Color(141f/255f,76f/255f,9f/255f,1f);
	Color ORANGE = new Color(235f/255f,75f/255f,0f/255f,1f);
	Color GRAY = new Color(70f/255f,70f/255f,72f/255f,1f);

	public Hero HeroData
	{
		get{return m_hero;}
		set{m_hero = value;}
	}
	public int JobID
	{
		get{return m_jobID;}
		set{m_jobID = value;}
	}

	void Awake () 
	{
	}

	void Start () 
	{
	}
	
	public void UpdateView()
	{
		// An enabled attribute equal to 1 selects the owned layout. Any other value puts the name
		// in the level label and shows a not-owned message, in gray.
		bool flag = m_hero.CharacterAttribute.GetValue((int)ACTOR_ATTR_ID.ACTOR_ATTR_ISENABLE) == 1;
		if (flag)
		{
			Level.text = "lv."+m_hero.CharacterAttribute.GetValue((int)ACTOR_ATTR_ID.ACTOR_LEVEL);
			Name.text = m_hero.CharacterAttribute.CharacterName;
			PowerLabel.text = Localization.Get("Fighting");
			// Fighting is shown after integer division by ten, so 1234 displays as 123.
			PowerValue.text = (m_hero.CharacterAttribute.GetValue((int)ACTOR_ATTR_ID.ACTOR_ATTR_FIGHTING)/10).ToString();
			Level.color = BROWN;
			PowerLabel.color = ORANGE;
		}
		else
		{
			Level.text = m_hero.CharacterAttribute.CharacterName;
			Name.text = string.Empty;
			PowerLabel.text = Localization.Get("HaveNoCharacter");
			PowerValue.text = string.Empty;
			Level.color = GRAY;
			PowerLabel.color = GRAY;
		}

		// The second argument is 1 for an owned hero and 0 otherwise.
		Avatar.spriteName = CommonMethodMgr.GetSquareHeadSprite(m_jobID,(flag)? 1: 0);

		bool b = false;
		// The selection tag is hidden on every refresh.
		SeleTag.SetActive(b);
	}

	public void PlayEffect()
	{
		// The effect is created once, on the first play, under the avatar; after that it is only
		// toggled active.
		if(m_effect == null)
		{
            m_effect = Effect.CreateEffect(8026011, new Vector3(0, -41f, 0), CommonMethodMgr.UIScaleFit, Vector3.zero, Avatar.gameObject, true, true);
		}

		m_effect.gameObject.SetActive(true);
		m_effect.Play();
	}

	public void StopEffect()
	{
		if(m_effect!=null)
		{
			m_effect.gameObject.SetActive(false);
		}
	}

	public void Focus(bool isFocus)
	{
        // Sound plays only when gaining focus, not when focus is cleared.
        if (isFocus)
          AudioManager.PlaySound(AudioEnum.Button, transform, 1f);

		SeleBg.SetActive (isFocus);
	}

	public void Selected(bool isSele)
	{

	}
	// Update is called once per frame
	void Update () 
	{

	}
}
