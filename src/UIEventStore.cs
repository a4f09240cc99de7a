/*
 * Maps each store button, by GameObject name, to a product slot and a gold amount passed to
 * ShopManager.Purchase. Clicks are ignored while isBuyying is set, so a new purchase can't start
 * during one in progress.
 */
using UnityEngine;

public class UIEventStore : MonoBehaviour 
{
	/// <summary>
	/// Assigned in the Inspector, not looked up at runtime.
	/// </summary>
	public ShopManager shopManager;

	void OnClick()
	{
		// Slots run 0 to 9 in button order, and the gold amounts rise with them: slot 0 passes
		// 1000, slot 9 passes 18200.
		switch (gameObject.name)
		{
		case "Btn_0.99":
			if (!shopManager.isBuyying)
			{
                shopManager.Purchase(0,1000);
			}
			break;
		case "Btn_1.99":
			if (!shopManager.isBuyying)
			{
                shopManager.Purchase(1,2100);
			}
			break;
		case "Btn_2.99":
			if (!shopManager.isBuyying)
			{
                shopManager.Purchase(2,3300);
			}
			break;
		case "Btn_3.99":
			if (!shopManager.isBuyying)
			{
                shopManager.Purchase(3,4700);
			}
			break;
		case "Btn_4.99":
			if (!shopManager.isBuyying)
			{
                shopManager.Purchase(4,6300);
			}
			break;
		case "Btn_6.99":
			if (!shopManager.isBuyying)
			{
                shopManager.Purchase(5,8100);
			}
			break;
		case "Btn_8.99":
			if (!shopManager.isBuyying)
			{
                shopManager.Purchase(6,10000);
			}
			break;
		case "Btn_9.99":
			if (!shopManager.isBuyying)
			{
                shopManager.Purchase(7,12300);
			}
			break;
		case "Btn_19.99":
			if (!shopManager.isBuyying)
			{
                shopManager.Purchase(8,15000);
			}
			break;
		case "Btn_29.99":
			if (!shopManager.isBuyying)
			{
                shopManager.Purchase(9,18200);
			}
			break;
		}
    }
	
}
