/*
 * Holds gold, item counts, shop flags and car ownership, and saves them as two comma-separated
 * PlayerPrefs strings. Start loads the saved data (skipped in tutorials), then hooks the Unibiller
 * events and initialises billing, and onBillerReady fills the price labels and sets isReady.
 * Purchase keeps the gold to credit in goldTemp until the completion callback adds it and saves,
 * while cancel or failure clears it. ChangeShop pushes the current flags out to the game
 * controller, the pictures and the map icons.
 */
using UnityEngine;

public class ShopManager : MonoBehaviour {
	public GameScene gameScene;
	public GameController gameController;
	public GameObject picMapUpdateKGF;
	public GameObject guideUpdateKGF;
	public GameObject diaryUpdateKGF;
	public GameObject savePointUpdateKGF;
	public GameObject gunUpdate;
	public GameObject[] car;
	public int[] carPrice,carHp,carBuyIndex;
	public int carIndex;
	public int gold,goldTemp;
	public int bulletCount,lifeCount,saveCount;
	public int pictureIsOpen;
	public int pictureMapIsOpen;
	public int pointMapIsOpen;
	public int clickFaceBook,clickTwitter,clickWB;
	public int idTemp;
	public UILabel[] carNameLabArray;
	public UILabel carNameLab,goldLab;
	public UILabel carPriceLab,carHpLab;
	public UILabel[] priceLab;
	public UILabel goldCountLab;
	public GameObject buyCarBtnGo;
	public GameObject buyPicBtnGo;
	public GameObject buyPicMapBtnGo;
	public GameObject buyLevelBtnGO;
	public GameObject faceBookRoot,twitterRoot,wbRoot;
	public bool isBuyying,isLoading;
	public UITweener storeTweener;
	public UITweener shopTweener;
	public UITweener isLoadingTweener;
	void Start(){
		if(gameScene!=GameScene.Tutorials)	ReadShopData();
		else	SetGold();
		// Without the inventory resource the object disables itself before any biller event is
		// hooked, so isReady stays false and OpenStore does nothing.
		if (Resources.Load("unibillInventory.json") == null)
		{
			Debug.LogError("You must define your purchasable inventory within the inventory editor!");
			gameObject.SetActive(false);
			return;
		}		
		Unibiller.onBillerReady += onBillerReady;						
		Unibiller.onTransactionsRestored += onTransactionsRestored; 	
		Unibiller.onPurchaseCancelled += onCancelled; 				
		Unibiller.onPurchaseFailed += onFailed;
		Unibiller.onPurchaseComplete += onPurchased;					
		Unibiller.Initialise();											
		// initCombobox fills items from Unibiller.AllPurchasableItems, and onBillerReady and
		// Purchase index into it.
		initCombobox();
		
	}
	void onBillerReady(UnibillState state)
	{
		Debug.Log("onBillerReady:" + state);
		isReady=true;
		isLoading=false;
		isBuyying=false;
		isLoadingTweener.Play(false);
		// Exactly ten labels are filled from the first ten items, so priceLab and items each need
		// at least ten entries.
		for(int i=0;i<10;i++){
			priceLab[i].text=items[i].localizedPriceString;
		}
	}
	void onTransactionsRestored (bool success)
	{															  
		Debug.Log ("Transactions restored."); 					  
	}

	void onPurchased( PurchasableItem item ) 
	{														
		Debug.Log( "Purchase OK: " + item.Id ); 
		Debug.Log( string.Format( "{0} has now been purchased {1} times.", 
			item.name, 
			Unibiller.GetPurchaseCount( item ) ) ); 	  
		PurchaseSucess();
	}

	void onCancelled( PurchasableItem item ) 
	{													 
		Debug.Log("Purchase cancelled: " + item.Id );
		PurchaseFailed();
	}

	void onFailed( PurchasableItem item ) 
	{														
		Debug.Log("Purchase failed: " + item.Id );
		PurchaseFailed();
	}

	void initCombobox()
	{
		items = Unibiller.AllPurchasableItems;
		comboBoxList =  new GUIContent[items.Length];

		for (int i = 0; i < items.Length; i++)
		{
			
			comboBoxList[i] = new GUIContent(string.Format("{0} - {1}",items[i].localizedTitle, items[i].localizedPriceString));
		}

		listStyle = new GUIStyle();
		listStyle.font = font;
		listStyle.normal.textColor = Color.white;
		listStyle.onHover.background = listStyle.hover.background = new Texture2D(2, 2);
		// Sets the same 4-pixel padding on all four sides of the list style.
		listStyle.padding.left = listStyle.padding.right = listStyle.padding.top = listStyle.padding.bottom = 4;
	}
	private GUIContent[] comboBoxList;

	private GUIStyle listStyle;
	public int selectedItemIndex = 0;
	public PurchasableItem[] items;
	public Font font;
	public bool isReady;

	
	/// <summary>
	/// Every frame each entry is rebuilt with the item name in front, which relies on comboBoxList
	/// having the same length as items.
	/// </summary>
	public void Update(){
		for (int i = 0; i < items.Length; i++)
		{
			comboBoxList[i] = new GUIContent(string.Format("{0} - {1} - {2}",items[i].name, items[i].localizedTitle, items[i].localizedPriceString));
		}
	}
	public void SetGold(){
		goldCountLab.text=gold+string.Empty;
	}
	public void BuyItem(int price){
		// Only subtracts and updates goldLab; it does not save.
		gold-=price;
		goldLab.text=gold+string.Empty;
	}
	public void WriteShopData(){
		if(gameScene!=GameScene.Tutorials){
			// Field order must match ReadShopData. ShopData holds four car ownership flags, then
			// the three social click flags; SaveGame holds bullets, lives, saves, car index, then
			// the picture, picture map and point map flags. Gold is in neither string.
			string shopData=carBuyIndex[0]+","+carBuyIndex[1]+","+carBuyIndex[2]+","+carBuyIndex[3]+","+clickFaceBook+","+clickTwitter+","+clickWB;
			string saveGame=bulletCount+","+lifeCount+","+saveCount+","+carIndex+","+pictureIsOpen
			+","+pictureMapIsOpen+","+pointMapIsOpen;
			PlayerPrefs.SetString("ShopData", shopData);
			PlayerPrefs.SetString("SaveGame", saveGame);
		}
	}
	
	public void OpenStore(bool isOpen){
		if(isReady){
			Debug.Log("-------------------OpenStore------------------");
			isLoadingTweener.Play(false);
			storeTweener.Play(isOpen);
			// Opening the store hides every car, and closing it shows only the selected car.
			for(int i=0;i<car.Length;i++){
				if(isOpen)	car[i].SetActive(false);
				else car[carIndex].SetActive(true);
				
			}
		}
	}
	public void OpenShop(bool isOpen){
		shopTweener.Play(isOpen);
		if(isOpen){
			// Here a flag must equal 1 to hide its buy button, while ReadShopData hides the
			// buttons for any nonzero flag.
			if(pictureMapIsOpen==1)	buyPicMapBtnGo.SetActive(false);
			else	buyPicMapBtnGo.SetActive(true);
			
			if(pictureIsOpen==1)	buyPicBtnGo.SetActive(false);
			else	buyPicBtnGo.SetActive(true);

			if(pointMapIsOpen==1)	buyLevelBtnGO.SetActive(false);
			else	buyLevelBtnGO.SetActive(true);

			goldLab.text=gold+string.Empty;
			carNameLab.text=carNameLabArray[carIndex].text;
			carPriceLab.text=carPrice[carIndex]+string.Empty;
			carHpLab.text=carHp[carIndex]+string.Empty;
			buyCarBtnGo.SetActive(false);
		}
		if(isOpen){
			// If the selected car is not owned (flag 0), the view falls back to car 0 and its
			// labels. Car 0 is owned on a fresh save because carBuyIndex[0] starts at 1.
			if(carBuyIndex[carIndex]!=0){	
				car[carIndex].SetActive(true);
				buyCarBtnGo.SetActive(false);
			}
			else{
				car[0].SetActive(true);
				carIndex=0;
				buyCarBtnGo.SetActive(false);
				carNameLab.text=carNameLabArray[0].text;
				carPriceLab.text=carPrice[0]+string.Empty;
				carHpLab.text=carHp[0]+string.Empty;
			}
		}
		else{
			for(int i=0;i<car.Length;i++){
				car[i].SetActive(false);
			}
		}
	
	}
	public void ReadShopData(){
		string shopData=PlayerPrefs.GetString("ShopData");
		string saveGame=PlayerPrefs.GetString("SaveGame");
		// With no SaveGame data the player starts with 10 saves and zero for everything else.
		// WriteShopData also writes ShopData at this point, from carBuyIndex as it stands before
		// the ShopData branch below.
		if(saveGame.Length<=0){
			bulletCount=0;
			lifeCount=0;
			saveCount=10;
			carIndex=0;
			pictureMapIsOpen=0;
			pictureIsOpen=0;
			pointMapIsOpen=0;
			WriteShopData();
		}
		else{
			string[] saveGameValues=saveGame.Split(',');
			bulletCount=int.Parse(saveGameValues[0]);
			lifeCount=int.Parse(saveGameValues[1]);
			saveCount=int.Parse(saveGameValues[2]);
			carIndex=int.Parse(saveGameValues[3]);
			pictureIsOpen=int.Parse(saveGameValues[4]);
			pictureMapIsOpen=int.Parse(saveGameValues[5]);
			pointMapIsOpen=int.Parse(saveGameValues[6]);
			if(pictureIsOpen!=0)	buyPicBtnGo.SetActive(false);
			if(pictureMapIsOpen!=0)	buyPicMapBtnGo.SetActive(false);
			if(pointMapIsOpen!=0)	buyLevelBtnGO.SetActive(false);
			
		}
		if(shopData.Length<=0){
			carBuyIndex[0]=1;
			carBuyIndex[1]=0;
			carBuyIndex[2]=0;
			carBuyIndex[3]=0;
			clickFaceBook=0;
			clickTwitter=0;
			clickWB=0;
			WriteShopData();
		}
		else{
			string[] shopDataValues=shopData.Split(',');
			carBuyIndex[0]=int.Parse(shopDataValues[0]);
			carBuyIndex[1]=int.Parse(shopDataValues[1]);
			carBuyIndex[2]=int.Parse(shopDataValues[2]);
			carBuyIndex[3]=int.Parse(shopDataValues[3]);
			clickFaceBook=int.Parse(shopDataValues[4]);
			clickTwitter=int.Parse(shopDataValues[5]);
			clickWB=int.Parse(shopDataValues[6]);
		}
		// Each social button root stays visible until its click flag equals exactly 1.
		if(clickFaceBook!=1)	faceBookRoot.SetActive(true);
		else	faceBookRoot.SetActive(false);
		if(clickTwitter!=1)	twitterRoot.SetActive(true);
		else	twitterRoot.SetActive(false);
		if(clickWB!=1)	wbRoot.SetActive(true);
		else	wbRoot.SetActive(false);		
		if(gameScene==GameScene.MainGame){
			gameController.bulletCountLab.text=bulletCount+string.Empty;
			gameController.lifeCountLab.text=lifeCount+string.Empty;
			gameController.saveCountLab.text=saveCount+string.Empty;
			// The picture counter appears in the main game only once pictures are bought.
			if(pictureIsOpen!=0){
				gameController.picLabGo.SetActive(true);
				gameController.SetPicCount();
			}
			else{
				gameController.picLabGo.SetActive(false);
			}			
			gameController.SetSave();
		}
		// The UI panel scene skips SetGold, so goldCountLab is not set by this method there.
		if(gameScene!=GameScene.UIPanel)	SetGold();
	}
	public void ChangeShop(){
		if(pictureIsOpen!=0){
			for(int i=0;i<gameController.picturesManager.picturesGo.Count;i++){
				// The label and count are set again on each pass, once per picture object.
				gameController.picturesManager.picturesGo[i].SetActive(true);
				gameController.picLabGo.SetActive(true);
				gameController.SetPicCount();
			}	
			if(pictureMapIsOpen!=0){
				// BroadcastMessage calls UpdateKGF on this object and all its children, so each
				// PickPic below it refreshes its visibility and icon.
				picMapUpdateKGF.BroadcastMessage("UpdateKGF");
			}			
		}
		if(pointMapIsOpen!=0){
			guideUpdateKGF.BroadcastMessage("UpdateKGF");
			diaryUpdateKGF.BroadcastMessage("UpdateKGF");
			savePointUpdateKGF.BroadcastMessage("UpdateKGF");			
		}
		gameController.SetBulletLab();
		gameController.SetLife();
		gameController.SetSave();
		gunUpdate.GetComponent<UIEventCarDriver>().SetFire();
		// The gun is enabled only with more than two bullets: 3 enables it, 2 disables it.
		if(bulletCount>2)	gameController.EnabledGun(true);
		else	gameController.EnabledGun(false);
	}
	/// <summary>
	/// id selects the purchasable item, and gold is the amount credited later when onPurchased
	/// calls PurchaseSucess.
	/// </summary>
	public void Purchase(int id,int gold){
		Debug.Log("-------------------Purchase------------------");
		isBuyying=true;
		Unibiller.initiatePurchase(items[id]);
		isLoadingTweener.Play(true);
		goldTemp=gold;
	}
	public void PurchaseSucess(){
		Debug.Log("-------------------PurchaseSucess------------------");
		isBuyying=false;
		isLoading=false;
		isLoadingTweener.Play(false);
		// Adds the pending amount, refreshes both gold labels and saves the shop data.
		gold+=goldTemp;
		goldLab.text=gold+string.Empty;
		goldCountLab.text=gold+string.Empty;
		WriteShopData();
	}
	public void PurchaseFailed(){
		Debug.Log("-------------------PurchaseFailed------------------");
		isBuyying=false;
		isLoadingTweener.Play(false);
		isLoading=false;
		// Cancel and failure both clear goldTemp, so the pending amount is dropped.
		goldTemp=0;
	}
}
