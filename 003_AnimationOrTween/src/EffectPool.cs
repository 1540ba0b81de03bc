/*
 * Pools instances of one effect, chosen by Id. Each new instance is loaded from the effect
 * resource with that id and given an Effect component that records its starting scale, rotation
 * and position. ResetMax adds instances in batches.
 */
using UnityEngine;
using System;

public class EffectPool : GamePool<Effect>
{
	private int id;
	private bool isNew;
	
	public EffectPool () : base(true)
    {

    }
	
	public int Id {
		get {
			return id;
		}
		set {
			id = value;
		}
	}
	
	public bool IsNew {
		get {
			return isNew;
		}
		set {
			isNew = value;
		}
	}
	
	protected override GameObject InstantiateOne()
	{
		GameObject effectGo = null;
		UnityEngine.Object effectObj = ResourceMgr.LoadAsset (id, RegularResType.Effect, true, true);
		if (effectObj != null) {
			effectGo = UnityEngine.Object.Instantiate(effectObj) as GameObject;
		} else {
			return null;
		}
		
		if (effectGo == null) {
			return null;
		}
		Effect effect = effectGo.AddComponent<Effect>();
		effect.SetEffectOriginalData(effectGo.transform.localScale, effectGo.transform.localEulerAngles,effectGo.transform.localPosition);
        return effectGo;
	}
	
	/// <summary>
	/// Raises the pool's limit by count and fills the new slots at once. Instances that fail to
	/// load are skipped, so the pool may hold fewer than its limit.
	/// </summary>
	public void ResetMax(int count)
	{
		m_max += count;
		for(int i = 0; i < count; i++)
		{
			Effect effect = CreateOne();
            if (effect != null){
				m_pool.Add(effect);
			}
		}
	}
	public override void Clear ()
	{
		for (int i = 0; i < m_pool.size;i++)
		{
			m_pool[i].Destruct();
		}
		base.Clear ();
	}
}
