// Stand-in for NGUI's UICenterOnChild, with the game's preOnCenter hook: CenterOn tells the scroll view and the hook.
using UnityEngine;

public class UICenterOnChild : MonoBehaviour
{
	public delegate void OnPreCenter(GameObject centered);

	public OnPreCenter preOnCenter;
	public GameObject centeredObject;

	/// <summary>Centres at once (no spring): the scroll view hears the child's position, then preOnCenter the child.</summary>
	public void CenterOn(Transform target)
	{
		if (target == null) return;
		centeredObject = target.gameObject;
		UIScrollView sv = NGUITools.FindInParents<UIScrollView>(gameObject);
		if (sv != null && sv.scrollMoving != null) sv.scrollMoving(target.localPosition);
		if (preOnCenter != null) preOnCenter(centeredObject);
	}
}
