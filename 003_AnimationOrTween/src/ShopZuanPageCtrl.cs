/*
 * On Start, sets up the three scene-assigned coin items as diamond offers with indices 1, 2 and 3.
 */
using UnityEngine;

public class ShopZuanPageCtrl : MonoBehaviour
{
	public ShopCoinItemInit item1;

	public ShopCoinItemInit item2;

	public ShopCoinItemInit item3;

	private void Start()
	{
		Datainit();
	}

	public void Datainit()
	{
		item1.DiamondDatainit(1);
		item2.DiamondDatainit(2);
		item3.DiamondDatainit(3);
	}
}
