/*
 * Handles clicks for every shop button that shares this script, choosing the action by the clicked
 * GameObject's name. Each branch reads or changes state on the one ShopManager found in Start, so
 * Start must run before any click arrives. Car browsing moves carIndex through parallel arrays of
 * car objects, prices, stats and name labels, showing one car at a time. Purchases go through
 * BuyItem, then set a counter or flag and call WriteShopData to save it, or open the store when
 * the gold check fails. Link buttons open a page, and three of them grant gold once.
 */
using UnityEngine;

public class UIEventShop : MonoBehaviour
{
    /// <summary>
    /// Looked up by name in Start rather than assigned in the Inspector, so it stays null until
    /// Start has run.
    /// </summary>
    private ShopManager shopManager;

    // Use this for initialization
    void Start()
    {
        // If no active object is named ShopManager, Find returns null and GetComponent throws, so
        // later clicks would fail on a null shopManager.
        shopManager = GameObject.Find("ShopManager").GetComponent<ShopManager>();
    }

    /// <summary>
    /// The switch matches this object's exact name; a renamed button falls through every case and
    /// does nothing.
    /// </summary>
    void OnClick()
    {
        switch (gameObject.name)
        {
            case "Btn_Next":
                // The upper bound keeps carIndex + 1 inside car. With 3 cars, index 2 is the last,
                // and Next does nothing there. carPrice, carHp and carNameLabArray must have at
                // least as many entries as car.
                if (shopManager.carIndex < shopManager.car.Length - 1)
                {
                    // All reads use carIndex + 1 until the increment below, so the labels show the
                    // incoming car before the index moves.
                    shopManager.car[shopManager.carIndex].SetActive(false);
                    shopManager.car[shopManager.carIndex + 1].SetActive(true);
                    shopManager.carPriceLab.text = shopManager.carPrice[shopManager.carIndex + 1] + "";
                    shopManager.carHpLab.text = shopManager.carHp[shopManager.carIndex + 1] + "";
                    shopManager.carNameLab.text = shopManager.carNameLabArray[shopManager.carIndex + 1].text;
                    shopManager.carIndex++;

                    // carBuyIndex holds 1 for owned cars. An owned car hides the buy button, and
                    // any other value shows it.
                    if (shopManager.carBuyIndex[shopManager.carIndex] == 1)
                    {
                        shopManager.buyCarBtnGo.SetActive(false);
                        shopManager.WriteShopData();
                    }
                    else
                        shopManager.buyCarBtnGo.SetActive(true);
                }
                break;
            case "Btn_Pre":
                // The lower bound keeps carIndex - 1 at zero or above, so Pre does nothing on the
                // first car.
                if (shopManager.carIndex >= 1)
                {
                    shopManager.car[shopManager.carIndex].SetActive(false);
                    shopManager.car[shopManager.carIndex - 1].SetActive(true);
                    shopManager.carPriceLab.text = shopManager.carPrice[shopManager.carIndex - 1] + "";
                    shopManager.carHpLab.text = shopManager.carHp[shopManager.carIndex - 1] + "";
                    shopManager.carNameLab.text = shopManager.carNameLabArray[shopManager.carIndex - 1].text;
                    shopManager.carIndex--;

                    // This mirrors Next but tests for 0 first. Any value other than 0 counts as
                    // owned and hides the buy button.
                    if (shopManager.carBuyIndex[shopManager.carIndex] == 0)
                        shopManager.buyCarBtnGo.SetActive(true);
                    else
                    {
                        shopManager.buyCarBtnGo.SetActive(false);
                        shopManager.WriteShopData();
                    }
                }
                break;
            case "Btn_BuyCar":
                // The price comes from the current carIndex, so the car on show is the one bought.
                // Setting its ownership flag and hiding the button stops a second purchase. On
                // failure the store opens so more gold can be bought.
                if (shopManager.gold >= shopManager.carPrice[shopManager.carIndex])
                {
                    shopManager.BuyItem(shopManager.carPrice[shopManager.carIndex]);
                    shopManager.carBuyIndex[shopManager.carIndex] = 1;
                    shopManager.buyCarBtnGo.SetActive(false);
                    shopManager.WriteShopData();
                }
                else
                    shopManager.OpenStore(true);

                break;
            // Consumable bundles pass a fixed amount to BuyItem and add a fixed quantity: 250 or
            // 500 bullets, 10 or 50 lives, 10 or 50 saves.
            case "Btn_Bullet250":
                if (shopManager.gold >= -50)
                {
                    shopManager.BuyItem(-50);
                    // The counter changes in memory first, and WriteShopData straight after stores
                    // it.
                    shopManager.bulletCount = shopManager.bulletCount + 250;
                    shopManager.WriteShopData();
                }
                else
                    shopManager.OpenStore(true);

                break;
            case "Btn_Bullet500":
                if (shopManager.gold >= -90)
                {
                    shopManager.BuyItem(-90);
                    shopManager.bulletCount = shopManager.bulletCount + 500;
                    shopManager.WriteShopData();
                }
                else
                    shopManager.OpenStore(true);

                break;
            case "Btn_Life10":
                if (shopManager.gold >= -100)
                {
                    shopManager.BuyItem(-100);
                    shopManager.lifeCount = shopManager.lifeCount + 10;
                    shopManager.WriteShopData();
                }
                else
                    shopManager.OpenStore(true);

                break;
            case "Btn_Life50":
                if (shopManager.gold >= -450)
                {
                    shopManager.BuyItem(-450);
                    shopManager.lifeCount = shopManager.lifeCount + 50;
                    shopManager.WriteShopData();
                }
                else
                    shopManager.OpenStore(true);

                break;
            case "Btn_Save10":
                if (shopManager.gold >= -100)
                {
                    shopManager.BuyItem(-100);
                    shopManager.saveCount = shopManager.saveCount + 10;
                    shopManager.WriteShopData();
                }
                else
                    shopManager.OpenStore(true);

                break;
            case "Btn_Save50":
                if (shopManager.gold >= -450)
                {
                    shopManager.BuyItem(-450);
                    shopManager.saveCount = shopManager.saveCount + 50;
                    shopManager.WriteShopData();
                }
                else
                    shopManager.OpenStore(true);

                break;
            // Map and picture unlocks hide their own buy button and set an open flag to 1 before
            // saving. These are single purchases, unlike the stacked counts above.
            case "Btn_BuyPicMap":
                if (shopManager.gold >= -3636)
                {
                    shopManager.buyPicMapBtnGo.SetActive(false);
                    shopManager.BuyItem(-3636);
                    shopManager.pictureMapIsOpen = 1;
                    shopManager.WriteShopData();
                }
                else
                    shopManager.OpenStore(true);

                break;
            case "Btn_BuyLevelMap":
                if (shopManager.gold >= -3636)
                {
                    shopManager.buyLevelBtnGO.SetActive(false);
                    shopManager.BuyItem(-3636);
                    shopManager.pointMapIsOpen = 1;
                    shopManager.WriteShopData();
                }
                else
                    shopManager.OpenStore(true);

                break;
            case "Btn_Pic":
                if (shopManager.gold >= -363636)
                {
                    shopManager.buyPicBtnGo.SetActive(false);
                    shopManager.BuyItem(-363636);
                    shopManager.pictureIsOpen = 1;
                    shopManager.WriteShopData();
                }
                else
                    shopManager.OpenStore(true);

                break;
            // Outside the start scene, closing the store also calls ChangeShop. In the start scene
            // the store simply closes.
            case "Btn_StoreBack":
                shopManager.OpenStore(false);
                if (shopManager.gameScene != GameScene.Start)
                    shopManager.ChangeShop();
                break;
            case "Btn_ShopBack":
                // Both branches close the shop, but only outside the start scene is ChangeShop
                // called afterwards.
                if (shopManager.gameScene == GameScene.Start)
                    shopManager.OpenShop(false);
                else
                {
                    shopManager.OpenShop(false);
                    shopManager.ChangeShop();
                }
                break;
            case "Btn_Shop":
                shopManager.OpenShop(true);
                break;
            case "Btn_Store":
                // While isLoading is set, the store button does nothing.
                if (!shopManager.isLoading)
                    shopManager.OpenStore(true);

                break;
            // The page opens on every click, but the 100 gold is added only while clickFaceBook is
            // not 1. Setting the flag and saving it limits the reward to once. Gold here is added
            // directly, not through BuyItem.
            case "Btn_FaceBook":
                Application.OpenURL("https://www.facebook.com/examplegame");
                if (shopManager.clickFaceBook != 1)
                {
                    shopManager.clickFaceBook = 1;
                    shopManager.gold = shopManager.gold + 100;
                    shopManager.WriteShopData();
                }
                break;
            case "Btn_Twitter":
                Application.OpenURL("http://twitter.com/examplestudio");
                // Same once-only reward, guarded by clickTwitter.
                if (shopManager.clickTwitter != 1)
                {
                    shopManager.clickTwitter = 1;
                    shopManager.gold = shopManager.gold + 100;
                    shopManager.WriteShopData();
                }
                break;
            case "Btn_WB":
                Application.OpenURL("http://Weibo.com/examplestudio");
                // Same once-only reward, guarded by clickWB.
                if (shopManager.clickWB != 1)
                {
                    shopManager.clickWB = 1;
                    shopManager.gold = shopManager.gold + 100;
                    shopManager.WriteShopData();
                }
                break;
            // These two buttons only open a page and change no saved state.
            case "Btn_RenbeviaGame":
                Application.OpenURL("http://www.studio.example");
                break;
            case "Btn_Drive":
                Application.OpenURL("http://www.amazon.com/gp/product/B000000000");
                break;
        }
    }
}
