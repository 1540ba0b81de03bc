/*
 * Keeps one EffectPool per effect id, each parented under a persistent "EffectPoolMgr" object.
 * Before a battle it collects effect ids from the battle heroes' skills, their mecha replacement
 * skills and the bullets those skills fire, or from a monster's four skills, and creates or grows
 * a pool for each id. Spawn takes an instance from the pool whose id matches the effect and
 * creates a pool on demand. Recycle returns the instance to the pool with the same id. A repeated
 * id in a collected list enlarges the existing pool rather than making a second one.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class EffectPoolMgr : Singleton<EffectPoolMgr> {
	private Transform PoolMgrTran;
	private BetterList<EffectPool> poolList = new BetterList<EffectPool>();
	
	/// <summary>
	/// DontDestroyOnLoad keeps the holder object, and every pool container parented to it, alive
	/// across scene loads.
	/// </summary>
	public EffectPoolMgr() : base(){
		GameObject go = new GameObject("EffectPoolMgr");
		UnityEngine.Object.DontDestroyOnLoad(go);
		PoolMgrTran = go.transform;	
	}
	
	public void Init()
	{
	}
	
	public void CreatePoolByBattleCharacter()
	{
		//第一步先清除缓存的池
		for (int i = 0; i < poolList.size; i++) {
			poolList[i].Clear();
		}
		poolList.Clear();
		
		if (Player.Instance != null) 
		{
			List<int> effectIds = new List<int>();
			List<Hero> heros = Player.Instance.BattleSequenceHero;
			if (heros != null) {
				foreach (Hero t in heros) 
				{
					Dictionary<int,Skill> skills = t.GetSkillList();
					foreach (Skill s in skills.Values) {
						effectIds.AddRange(GetEffectIdsBySkill(s));
					}
					
					RoleskillTable rt = (RoleskillTable)TableManager.GetTableData((int)TableID.RoleskillTableID, t.JobID);
					// Slot 3 of the job's role skill row gives the mecha skill entry whose
					// replacement skills are read below.
					int mechaSkillsId = rt.roleSkillID[3];
					MechaSkillTable mt = (MechaSkillTable)TableManager.GetTableData((int)TableID.MechaSkillTableID, mechaSkillsId);
					
					// All six replacement skills are preloaded; a missing config makes the
					// SkillAttr overload return an empty list.
					SkillAttr attr = ResourceMgr.LoadConfigData(ConfigResType.Skill,mt.MechaRepleaceSkillID1) as SkillAttr;
					effectIds.AddRange(GetEffectIdsBySkill(attr));
					attr = ResourceMgr.LoadConfigData(ConfigResType.Skill,mt.MechaRepleaceSkillID2) as SkillAttr;
					effectIds.AddRange(GetEffectIdsBySkill(attr));
					attr = ResourceMgr.LoadConfigData(ConfigResType.Skill,mt.MechaRepleaceSkillID3) as SkillAttr;
					effectIds.AddRange(GetEffectIdsBySkill(attr));
					attr = ResourceMgr.LoadConfigData(ConfigResType.Skill,mt.MechaRepleaceSkillID4) as SkillAttr;
					effectIds.AddRange(GetEffectIdsBySkill(attr));
					attr = ResourceMgr.LoadConfigData(ConfigResType.Skill,mt.MechaRepleaceSkillID5) as SkillAttr;
					effectIds.AddRange(GetEffectIdsBySkill(attr));
					attr = ResourceMgr.LoadConfigData(ConfigResType.Skill,mt.MechaRepleaceSkillID6) as SkillAttr;
					effectIds.AddRange(GetEffectIdsBySkill(attr));
				}
				
				// CreatePools makes one call per list entry, so adding each id seven times gives a
				// pool of seven instances. The first call creates the pool with one instance, and
				// each later call grows it by one while IsNew is set.
				for (int n = 0; n < 7;n++)
				{
					effectIds.Add(8020002);//发光
					effectIds.Add(8020008);//出生散烟
				}
				
				CreatePools(effectIds);
			}
		}
	}
	
	public void CreatePoolsByMonster(int monsterId)
	{
		// Unlike the battle-character path, this keeps the existing pools. An id that already has
		// a pool only grows it while it is still marked IsNew. A missing table row creates
		// nothing.
		EnemysTable et = TableManager.GetTableData ((int)TableID.EnemysTableID, monsterId) as EnemysTable;
		List<int> ids = new List<int> ();
		if (et != null) {
			ids.AddRange (GetEffectIdsBySkill (et.SkillID1));
			ids.AddRange (GetEffectIdsBySkill (et.SkillID2));
			ids.AddRange (GetEffectIdsBySkill (et.SkillID3));
			ids.AddRange (GetEffectIdsBySkill (et.SkillID4));
		}
		CreatePools (ids);
	}
	
	
	private List<int> GetEffectIdsBySkill(int skillId)
	{
		List<int> ids = new List<int>();
		SkillAttr attr = ResourceMgr.LoadConfigData(ConfigResType.Skill,skillId) as SkillAttr;
		if (attr == null) {
			return ids;
		}
		List<EffectAttr> effects = attr.EffectAttrs;
		if (effects != null && effects.Count > 0)
		{
			for (int i = 0; i<effects.Count;i++)
			{
				// Duplicates are removed only within this skill's own effect list. The bullet ids
				// appended afterward, and ids from other skills, may repeat.
				if (!ids.Contains (effects [i].ID)) {
					
					ids.Add (effects [i].ID);
				}
			}
		}
		ids.AddRange(GetEffectIdsByBullet(skillId));
		return ids;
	}
	
	private List<int> GetEffectIdsBySkill(SkillAttr skillAttr)
	{
		List<int> ids = new List<int>();
		if (skillAttr == null) {
			return ids;
		}
		List<EffectAttr> effects = skillAttr.EffectAttrs;
		if (effects != null && effects.Count > 0)
		{
			for (int i = 0; i<effects.Count;i++)
			{
				if (!ids.Contains (effects [i].ID)) {
					ids.Add (effects [i].ID);
				}
			}
		}
		ids.AddRange(GetEffectIdsByBullet(skillAttr.ID));
		return ids;
	}
	
	private List<int> GetEffectIdsBySkill(Skill skill)
	{
		List<int> ids = new List<int>();
		List<EffectAttr> effects = skill.SkillAttr.EffectAttrs;
		if (effects != null && effects.Count > 0)
		{
			for (int i = 0; i<effects.Count;i++)
			{
				if (!ids.Contains (effects [i].ID)) {
					ids.Add (effects [i].ID);
				}
			}
		}
		ids.AddRange(GetEffectIdsByBullet(skill.SkillID));
		return ids;
	}
	
	

	
	private List<int> GetEffectIdsByBullet(int skillId)
	{
		SkillTable t = TableManager.GetTableData ((int)TableID.SkillTableID, skillId) as SkillTable;
		List<int> ids = new List<int> ();
		if (t != null) {
			for (int i = 0; i < t.BulletIdNo.Length;i++)
			{
				// A zero entry ends the bullet list, so any entries after it are ignored.
				if (t.BulletIdNo [i] == 0) {
					break;
				}else{
					ids.AddRange(GetEffectIdsByBulletId (t.BulletIdNo [i]));
					ids.AddRange(GetEffectIdsByCreateBullet(t.BulletIdNo [i]));
				}	
			}
		}
		return ids;
	}
	
	
	private List<int> GetEffectIdsByBulletId(int bulletId)
	{
		List<int> ids = new List<int>();
		BulletAttr attr = ResourceMgr.LoadConfigData(ConfigResType.Bullet,bulletId) as BulletAttr;
		if (attr == null) {
			return ids;
		}
		List<EffectAttr> effects = attr.EffectAttrs;
		if (effects != null && effects.Count > 0)
		{
			for (int i = 0; i < effects.Count; i++)
			{
				if (!ids.Contains (effects [i].ID)) {
					ids.Add (effects [i].ID);
				}
			}
		}
		// The hit effect is added after the effect list and isn't checked for duplicates.
		if(attr.HitEffectID != 0)
		{
			ids.Add(attr.HitEffectID);
		}
		return ids;
	}
	
	private List<int> GetEffectIdsByCreateBullet(int bulletId)
	{
		BulletTable bt = TableManager.GetTableData ((int)TableID.BulletTableID, bulletId) as BulletTable;
		List<int> ids = new List<int> ();
		if (bt != null) {
			for (int i = 0,max = bt.bulletByBulletNo.Length; i < max; i++) {
				// Entries that are zero or negative are skipped, but the scan continues past them.
				if (bt.bulletByBulletNo [i] > 0) {
					ids.AddRange(GetEffectIdsByBulletId(bt.bulletByBulletNo [i]));
					ids.AddRange(GetEffectIdsByBulletId(bt.bulletByBulletNo [i]));
				}
			}
		}
		return ids;
	}
	
	
	private void CreatePools(List<int>ids)
	{
		for (int i = 0; i < ids.Count; i++) {
			CreateEffectPool(ids [i], 1);
		}
	}
	
	private void CreateEffectPool(int id,int max)
	{
		bool isCached = false;
		// The scan doesn't stop at a match, so every pool with this id is considered.
		for (int i = 0; i < poolList.size; i++) {
			if (poolList [i].Id == id) {
				isCached = true;
				if (poolList [i].IsNew) {
					poolList [i].ResetMax(max);
				}
			}
		}
		if( !isCached )
		{
			// New pools start with IsNew set, which is what lets later calls for the same id grow
			// them through ResetMax.
			EffectPool pool = new EffectPool ();
			pool.IsNew = true;
			pool.Id = id;
			pool.Init (null, max, id.ToString (), true);  
			pool.PoolContainer.parent = PoolMgrTran;
			poolList.Add(pool);
		}
	}
	
	public Effect Spawn(EffectAttr attr,GameObject parent) 
	{ 
		Effect effect = null;
		for (int i = 0; i < poolList.size; i++)
		{
			if (poolList[i].Id == attr.ID)
			{	
				effect = poolList[i].Spawn();
				// If the pool returns null, the loop breaks and the fallback below handles the
				// request.
				if (effect == null) {
					break;
				}
				effect.gameObject.SetActive(true);
				effect.enabled = true;
				effect.Spawn(attr,parent);
				break;
			}
		}
		if (effect == null) {
			// The fallback grows the matching pool by one if it is still IsNew, or appends a new
			// pool if none exists. Searching from the end finds a just-appended pool first. The
			// result is still null if loading fails again.
			CreateEffectPool(attr.ID,1);
			for (int i = poolList.size - 1; i >= 0; i--)
			{
				if (poolList[i].Id == attr.ID)
				{
					effect = poolList[i].Spawn();
					break;
				}
			}
			if(effect != null)
			{
				effect.gameObject.SetActive(true);
				effect.enabled = true;
				effect.Spawn(attr,parent);
			}
		}
		return effect;
	}
	
	public void Recycle(Effect effect)
	{
		if (effect == null) {
			return;
		}
		for (int i= 0; i < poolList.size; i++)
		{
			// Pools are matched by the effect's Attr.ID. An effect whose id has no pool is left as
			// it is.
			if(poolList[i] != null && poolList[i].Id == effect.Attr.ID) 
			{ 
				if(effect.gameObject != null)
				{
					poolList[i].Recycle(effect.gameObject);
					break;
				}
			}
		}
	}
	
	/// <summary>
	/// This is the same teardown as the first step of CreatePoolByBattleCharacter. It is used when
	/// entering the city and when the controller is destroyed.
	/// </summary>
	public void ClearPoolEffect()
	{
		for (int i = 0; i < poolList.size; i++) 
		{
			poolList[i].Clear();
		}
		poolList.Clear();
	}
}
