/*
 * Holds a static reference to the most recently awoken instance and destroys the object of any
 * earlier one. Start resets every button, then fills SkillBtns in order. SetSkill repeats the same
 * fill: one button per entry in the hero's skill map, then the shape skill, then the screen skill,
 * then one button with null. SkillBtns therefore needs at least the map count plus three entries.
 */
using UnityEngine;
public class AttackBtnMgr : MonoBehaviour 
{
	static AttackBtnMgr m_self;
	public static AttackBtnMgr Instance
	{
		get { return m_self; }
	}
	
	
	public AttackBtn[] SkillBtns;
	public ParticleSystem ParticleSystemChange;
	
	[HideInInspector] public Transform CatcheTransform;
	[HideInInspector] public GameObject CatcheGameObject;
	
	void Awake()
	{
		// DestroyImmediate removes the earlier instance's object at once, so only the new instance
		// stays referenced.
		if (m_self != null)
			GameObject.DestroyImmediate(m_self.gameObject);
		
		m_self = this;
		
		//Connect  all compoment
		CatcheTransform = transform;
		CatcheGameObject = gameObject;
	}
	
	void Start () 
	{
		if( m_self != null)
		{
			Reset();
			int i = 0;
			foreach(var skill in Player.Instance.CurHero.HeroSkillMgr.m_skillMap )
			{
				m_self.SkillBtns[i].SetSkill(skill.Value);
				i++;
			}
			m_self.SkillBtns[i].SetSkill(Player.Instance.CurHero.HeroSkillMgr.m_shapeSkill);
			i++;
			m_self.SkillBtns[i].SetSkill(Player.Instance.CurHero.HeroSkillMgr.m_screenSkill);
			i++;
			m_self.SkillBtns[i].SetSkill(null);
			i++;
		}
	}
	public static void SetSkill()
	{
		if( m_self != null)
		{
			int i = 0;
			foreach(var skill in Player.Instance.CurHero.HeroSkillMgr.m_skillMap )
			{
				m_self.SkillBtns[i].SetSkill(skill.Value);
				i++;
			}
			m_self.SkillBtns[i].SetSkill(Player.Instance.CurHero.HeroSkillMgr.m_shapeSkill);
			i++;
			m_self.SkillBtns[i].SetSkill(Player.Instance.CurHero.HeroSkillMgr.m_screenSkill);
			i++;
			m_self.SkillBtns[i].SetSkill(null);
			i++;
		}
	}

	public void Reset()
	{
		for (int i = 0; i < SkillBtns.Length; i++)
		{
			SkillBtns[i].Reset();
		}
	}
}
