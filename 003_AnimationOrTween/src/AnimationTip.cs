/*
 * Shows a floating label for a change in one player stat (FY, GJ or HP). Init stores the type and
 * a baseline value. PlayAttribute turns that baseline into the difference from the player's
 * current total divided by 10, writes it into the label, and restarts the color and position
 * tweens. When the position tween finishes, Finsh hands the object to AnimationTipManager.Push,
 * which hides it.
 */
using UnityEngine;
public class AnimationTip : MonoBehaviour
{
	public UILabel Label;
	public AnimationType AniType;

	TweenPosition m_tweenPosition;
	TweenColor m_tweenColor;
	float m_value;
	float m_curFight;
	float m_computFight;
	
	public void Init(int value, AnimationType type)
	{
		AniType = type;
		m_value = value;
	}
	public void PlayAttribute()
	{
		transform.localScale = Vector3.one;
		transform.localPosition = Vector3.zero;
		gameObject.SetActive(true);
		if (AniType == AnimationType.AttributeFY)
		{
			// Example: with a stored baseline of 50 and GetAllFY returning 620, m_value becomes 62
			// - 50 = 12.
			m_value = Player.Instance.GetAllFY()/10 - m_value;
		}
		if (AniType == AnimationType.AttributeGJ)
		{
			m_value = Player.Instance.GetAllGJ()/10 - m_value;
		}
		if (AniType == AnimationType.AttributeHP)
		{
			m_value = Player.Instance.GetAllHP()/10 - m_value;
		}
		Label.text = ((int)AniType).ToString()+ "99" + Utility.ComputeFont(m_value.ToString(),2);
		m_tweenColor = this.Label.transform.GetComponent<TweenColor>();
		m_tweenPosition = this.Label.transform.GetComponent<TweenPosition>();
		m_tweenColor.ResetToBeginning();
		m_tweenColor.PlayForward();
		m_tweenPosition.ResetToBeginning();
		m_tweenPosition.PlayForward();
		m_tweenPosition.AddOnFinished(Finsh);
	}
	void Finsh()
	{
		Singleton<AnimationTipManager>.Instance.Push(this.gameObject);
	}
}
