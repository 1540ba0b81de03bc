/*
 * Builds the gold tab. On Start, four coin items are created from a loaded prefab under this
 * object with indices 1 to 4, and the scene-assigned item5 gets index 5.
 */
using UnityEngine;

public class ShopGoldPageCtrl : MonoBehaviour
{
	public ShopCoinItemInit item5;

	private void Start()
	{
		Debug.Log("Start!!!");
		Datainit();
	}

	public void Datainit()
	{
		Object resource = ResourceMgr.LoadAsset(20009, typeof(GameObject));
		GameObject gameObject = resource as GameObject;
		for (int i = 1; i < 5; i++)
		{
			GameObject gameObject2 = NGUITools.AddChild(base.gameObject, gameObject);
			// Two columns and two rows, using integer i/3: i=1 gives (-274, 40), i=2 gives (0,
			// 40), i=3 gives (-274, -176) and i=4 gives (0, -176).
			gameObject2.transform.localPosition = new Vector3(-274 * (i % 2), 40 - 216 * (i / 3));
			gameObject2.name = i.ToString();
			ShopCoinItemInit component = gameObject2.GetComponent<ShopCoinItemInit>();
			component.GoldDatainit(i);
		}
		item5.GoldDatainit(5);
	}
}
