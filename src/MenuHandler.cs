/*
 * Drives a menu scene with three pages made of GUITextures: main, settings and store. Start
 * records each texture's scene-placed position, scales every texture to the screen, and then
 * slides in either the main page or, when the PlayerPrefs key ComeFrom holds "DinoSel", the store
 * page. Update polls the left mouse button each frame and hit-tests the buttons. A page change
 * sends the current page's textures back to their recorded positions with iTween and, one second
 * later, moves the next page's textures to their fixed targets. ComeFrom is read and written here
 * and decides where the store's Home button leads.
 */
using UnityEngine;
using GameProgress;

public class MenuHandler : MonoBehaviour
{
	public GUITexture Play;			//Play button . . .
	public GUITexture Settings;		//Settings button
	public GUITexture Share;		//Share button...

	public GUITexture MGamesMenu;	//More Games button . . .
	public GUITexture LBoardMenu;	//LeaderBoards
	public GUITexture AchMenu;		//Achievements button . . .

	public GUITexture Title;		//The Game Title . . 

	//Play Positions...
	Vector2 PlayPos = new Vector2(0.4f, 0.21f);
	/// <summary>
	/// Start fills this from the texture's position as placed in the scene, and DeTweenMainMenu
	/// sends Play back here. Every PrePos field below works the same way and keeps only x and y,
	/// because the Vector3 position is narrowed to a Vector2.
	/// </summary>
	Vector2 PlayPrePos;

	//Settings Positions...
	Vector2 SettingsPos = new Vector2(0.05f, 0.85f);
	Vector2 SettingsPrePos;

	//Store Positions...
	Vector2 StorePos = new Vector2(0.46f, 0.035f);
	Vector2 StorePrePos;

	//Share Positions...
	Vector2 SharePos = new Vector2(0.278f, 0.1f);
	Vector2 SharePrePos;

	//MoreGames Positions . . .
	Vector2 MGamesMenuPos = new Vector2(0.65f, 0.1f);
	Vector2 MGamesMenuPrePos;

	//LeaderBoards Positions . . .
	Vector2 LBoardMenuPos = new Vector2(0.05f, 0.035f);
	Vector2 LBoardMenuPrePos;

	//Achievements Positions . . .
	Vector2 AchMenuPos = new Vector2(0.88f, 0.035f);
	Vector2 AchMenuPrePos;

	//Title Positions . . .
	Vector2 TitleMenuPos = new Vector2(0.3f, 0.42f);
	Vector2 TitleMenuPrePos;


	/// <summary>
	/// Names the page most recently requested: "Main", "Settings" or "Store". It changes as soon as
	/// a transition starts, not when the tweens finish.
	/// </summary>
	string MenuShowing = string.Empty; 

	public GUITexture HomeSet;				//Home for Settings . . . 
	public GUITexture SoundSet;				//The Sound Settings . . .
	public GUITexture MGamesSet;			//MoreGames Screen
	public GUITexture LogoSet;				//Logo
	public GUITexture PromoSetting;			//Promo

	//HomeSetting Positions . . .
	Vector2 HomeSetPos = new Vector2(0.05f, 0.8f);
	Vector2 HomeSetPrePos;
	
	//SoundSettings Positions . . .
	Vector2 SoundSetPos = new Vector2(0.22f, 0.06f);
	Vector2 SoundSetPrePos;

	//Promo Positions . . .
	Vector2 PromoSetPos = new Vector2(0.39f, 0.075f);	
	public Vector2 PromoSetPrePos;					//Getting this Public so we can change it from the scripts

	//MoreGamesSet Positions . . .
	Vector2 MGamesSetPos = new Vector2(0.7f, 0.06f);
	Vector2 MGamesSetPrePos;
	
	//Logo Positions . . .
	Vector2 LogoSetPos = new Vector2(0.16f, 0.21f);
	Vector2 LogoSetPrePos;



	public GUITexture HomeStore;			//Home for Store . . . 
	public GUITexture NoAdds;				//Remove Ads
	public GUITexture UnlockCrocs;			//All new Crocs to unlock
	public GUITexture UnlockCnL;			//All Caves and Levels to unlock . . .
	public GUITexture Buy1;					//Purchase the first
	public GUITexture Buy2;					//and the second...
	public GUITexture Buy3;					//and the third...
	public GUITexture TitleStore;			//Title of the Store page
	public GUITexture Store;				//Store button

	//HomeStore Positions . . .
	Vector2 HomeStorePos = new Vector2(0.05f, 0.8f);
	Vector2 HomeStorePrePos;

	//NoAds Positions . . .
	Vector2 NoAddsPos = new Vector2(0.182f, 0.26f);
	Vector2 NoAddsPrePos;

	//UnlockCrocs
	Vector2 UnlockCrocsPos = new Vector2(0.41f, 0.26f);
	Vector2 UnlockCrocsPrePos;

	//Unlock Caves And Levels
	Vector2 UnlockCnLPos = new Vector2(0.64f, 0.26f);
	Vector2 UnlockCnLPrePos;

	//Title StorePos . . . 
	Vector2 TitleStorePos = new Vector2(0.17f, 0.22f);
	Vector2 TitleStorePrePos;

	Vector2 Buy1Pos = new Vector2(0.222f, 0.19f);
	Vector2 Buy1PrePos;

	Vector2 Buy2Pos = new Vector2(0.44f, 0.19f);
	Vector2 Buy2PrePos;

	Vector2 Buy3Pos = new Vector2(0.68f, 0.19f);
	Vector2 Buy3PrePos;



	public static int lvlscore;
	public static int totalscore;

	public GameObject MyCamera;
	public Transform CamPosSet;
	public Transform CamPosStore;
	public Transform CamPosMain;

	/// <summary>
	/// The pixel sizes passed to GuiTextureSizer are measured against this 1280 by 800 reference
	/// layout. Each size is rescaled by the ratio of the actual screen to it.
	/// </summary>
	float buildTexPageWidth = 1280.0f;					//GUI Textures Size-fit Width
	float buildTexPageHeight = 800.0f;					//GUI Textures Size-fit Height

	/// <summary>
	/// Static, so it survives scene loads and counts every TweenMainMenu call in the running app,
	/// including returns from the settings and store pages.
	/// </summary>
	public static int showedtimes;

	void Start()
	{
		// The menu-page actions run only when gameConfigs.mee converts to true, so the scene still
		// starts without it.
		if(gameConfigs.mee)
		{
			gameConfigs.mee.runActions(gameConfigs.MENU_page);
		}

		MenuShowing = "Main";

		// These positions must be captured before any tween runs, because every DeTween method
		// moves textures back to these values. Capturing them after a tween would send the
		// textures back to where they already are.
		PlayPrePos = Play.transform.position;
		SettingsPrePos = Settings.transform.position;
		StorePrePos = Store.transform.position;
		SharePrePos = Share.transform.position;
		MGamesMenuPrePos = MGamesMenu.transform.position;
		LBoardMenuPrePos = LBoardMenu.transform.position;
		AchMenuPrePos = AchMenu.transform.position;
		TitleMenuPrePos = Title.transform.position;

		HomeSetPrePos = HomeSet.transform.position;
		SoundSetPrePos = SoundSet.transform.position;
		PromoSetPrePos = PromoSetting.transform.position;
		MGamesSetPrePos = MGamesSet.transform.position;
		LogoSetPrePos = LogoSet.transform.position;

		HomeStorePrePos = HomeStore.transform.position;
		NoAddsPrePos = NoAdds.transform.position;
		UnlockCnLPrePos = UnlockCnL.transform.position;
		TitleStorePrePos = TitleStore.transform.position;
		UnlockCrocsPrePos = UnlockCrocs.transform.position;
		Buy1PrePos = Buy1.transform.position;
		Buy2PrePos = Buy2.transform.position;
		Buy3PrePos = Buy3.transform.position;

		// Sizes are in pixels of the 1280 by 800 layout, and GuiTextureSizer stretches them to the
		// real screen.
		GuiTextureSizer(Play, 250.0f, 100.0f);		
		GuiTextureSizer(Settings, 84.0f, 84.0f);
		GuiTextureSizer(Store, 84.0f, 84.0f);		
		GuiTextureSizer(Share, 84.0f, 84.0f);		
		GuiTextureSizer(MGamesMenu, 84.0f, 84.0f);
		GuiTextureSizer(LBoardMenu, 84.0f, 84.0f);
		GuiTextureSizer(AchMenu, 84.0f, 84.0f);
		GuiTextureSizer(Title, 506.0f, 441.0f);

		GuiTextureSizer(HomeStore, 84.0f, 84.0f);
		GuiTextureSizer(NoAdds, 233.0f, 338.0f);
		GuiTextureSizer(UnlockCnL, 233.0f, 338.0f);
		GuiTextureSizer(TitleStore, 854.0f, 510.0f);
		GuiTextureSizer(UnlockCrocs, 233.0f, 338.0f);
		GuiTextureSizer(Buy1, 128.1f, 57.4f);
		GuiTextureSizer(Buy2, 128.1f, 57.4f);
		GuiTextureSizer(Buy3, 128.1f, 57.4f);

		GuiTextureSizer(HomeSet, 84.0f, 84.0f);		//Sizing of Home in Settings
		GuiTextureSizer(LogoSet, 854.0f, 510.0f);		//Sizing of Title Logo in Settings . . .
		GuiTextureSizer(SoundSet, 84.0f, 83.0f);
		GuiTextureSizer(PromoSetting, 287.0f, 60.0f);
		GuiTextureSizer(MGamesSet, 84.0f, 83.0f);

		// GetString returns an empty string when the key is absent, so a first launch takes this
		// branch and the main page slides in after 0.5 seconds.
		if(PlayerPrefs.GetString("ComeFrom") != "DinoSel" ){
			Invoke("TweenMainMenu",0.5f);
		}

		else if(PlayerPrefs.GetString("ComeFrom") == "DinoSel"){
			// Arriving with "DinoSel" opens straight on the store: the main page goes to its
			// recorded positions and the store slides in after one second. ComeFrom stays
			// "DinoSel", so the store's Home button later loads CrocSelection instead of showing
			// the main page.
			MenuShowing = "Store";
			DeTweenMainMenu();
			Invoke("TweenStore", 1.0f);
		}
	}

	// Update is called once per frame
	void Update () 
	{
		InputActions();
	}

	//Handling Actions when GUI are Clicked
	void InputActions()
	{
		// Button 0 is the left mouse button. Each button is tested in its own if, and no test
		// looks at MenuShowing. Any texture whose screen rect lies under the click therefore
		// reacts, whichever page is meant to be visible, and overlapping rects all fire on one
		// click.
		if(Input.GetMouseButtonDown(0))
		{
			if(MGamesMenu.GetScreenRect().Contains(Input.mousePosition))
			{
				GameConfigs2015.moreGames();
			}

			if(Share.GetScreenRect().Contains(Input.mousePosition))
			{
				GameConfigs2015.shareNew();
			}
	
			if(Play.GetScreenRect().Contains(Input.mousePosition))
			{
				// Leaves the menu scene at once, without the button sound that the page buttons
				// play.
				Application.LoadLevel("CrocSelection");
			}
	
			if(Settings.GetScreenRect().Contains(Input.mousePosition))
			{
				// Loads the "Button" clip from a Resources folder and plays it at the position of
				// the object tagged MainCamera. The same pattern repeats for the other buttons.
				AudioSource.PlayClipAtPoint(Resources.Load("Button") as AudioClip,GameObject.FindWithTag("MainCamera").transform.position);
				MenuShowing = "Settings";
				// The one-second Invoke overlaps the outgoing motion. DeTweenMainMenu ends at 0.1
				// + 1.9 = 2.0 s, while TweenSettings starts moving at 1.0 + 0.1 = 1.1 s.
				DeTweenMainMenu();
				Invoke("TweenSettings", 1.0f);
			}
			
			if(HomeSet.GetScreenRect().Contains(Input.mousePosition))
			{
				AudioSource.PlayClipAtPoint(Resources.Load("Button") as AudioClip,GameObject.FindWithTag("MainCamera").transform.position);
				MenuShowing = "Main";
				DeTweenSettings();
				Invoke("TweenMainMenu", 1.0f);
			}

			if(Store.GetScreenRect().Contains(Input.mousePosition))
			{
				AudioSource.PlayClipAtPoint(Resources.Load("Button") as AudioClip,GameObject.FindWithTag("MainCamera").transform.position);
				MenuShowing = "Store";
				DeTweenMainMenu();
				
				Invoke("TweenStore", 1.0f);
			}

			//Purchases . . .
			if(Buy1.GetScreenRect().Contains(Input.mousePosition))
			{
				// Reads SKU indexes 0, 1 and 2, so allSkus needs at least three entries; Buy1 to
				// Buy3 map to them in order.
				GoogleIAB.purchaseProduct(MTSInApps.Instance.allSkus[0]);
				AudioSource.PlayClipAtPoint(Resources.Load("Button") as AudioClip,GameObject.FindWithTag("MainCamera").transform.position);
			}

			if(Buy2.GetScreenRect().Contains(Input.mousePosition))
			{
				GoogleIAB.purchaseProduct(MTSInApps.Instance.allSkus[1]);
				AudioSource.PlayClipAtPoint(Resources.Load("Button") as AudioClip,GameObject.FindWithTag("MainCamera").transform.position);
			}

			if(Buy3.GetScreenRect().Contains(Input.mousePosition))
			{
				GoogleIAB.purchaseProduct(MTSInApps.Instance.allSkus[2]);
				AudioSource.PlayClipAtPoint(Resources.Load("Button") as AudioClip,GameObject.FindWithTag("MainCamera").transform.position);
			}

			//Store Page . . . 
			if(HomeStore.GetScreenRect().Contains(Input.mousePosition))
			{
				AudioSource.PlayClipAtPoint(Resources.Load("Button") as AudioClip,GameObject.FindWithTag("MainCamera").transform.position);
				// Home leads back to where the store was entered from. With ComeFrom "DinoSel" it
				// loads the CrocSelection scene; otherwise it resets ComeFrom to "Menu" and slides
				// the main page back in.
				if(PlayerPrefs.GetString("ComeFrom") == "DinoSel" ){
					Application.LoadLevel("CrocSelection");
				}
				else if(PlayerPrefs.GetString("ComeFrom") != "DinoSel" ){
					PlayerPrefs.SetString("ComeFrom", "Menu");
					MenuShowing = "Main";
					DeTweenStore();
					Invoke("TweenMainMenu", 1.0f);
				}
			}
		}
	}

	/*MAIN MENU TWEENS AND DETWEEN - GO TO / BACK TO IN PAGE*/
	void TweenMainMenu()
	{
		showedtimes++;

		// Targets are fractions of the screen, since a GUITexture places itself by its transform
		// position in viewport space; Play goes to 40% across and 21% up. Only Play, Share,
		// MGamesMenu and Title move here, and the other main buttons keep their scene positions.
		iTween.MoveTo(Play.gameObject, iTween.Hash("x",PlayPos.x,"y",PlayPos.y, "time", 1.9, "delay", 0.1, "easetype","easeInOutExpo"));

		iTween.MoveTo(Share.gameObject, iTween.Hash("x",SharePos.x,"y",SharePos.y, "time", 1.9, "delay", 0.1, "easetype","easeInOutExpo"));
		iTween.MoveTo(MGamesMenu.gameObject, iTween.Hash("x",MGamesMenuPos.x,"y",MGamesMenuPos.y, "time", 1.9, "delay", 0.1, "easetype","easeInOutExpo"));
		iTween.MoveTo(Title.gameObject, iTween.Hash("x",TitleMenuPos.x,"y",TitleMenuPos.y, "time", 1.9, "delay", 0.1, "easetype","easeInOutExpo"));

		// Marks the menu as the last origin. Once the main page has been shown, a later use of the
		// store's Home button no longer loads CrocSelection.
		PlayerPrefs.SetString("ComeFrom","Menu");
	}
	
	/// <summary>
	/// Moves main-page textures back to the positions recorded in Start, using the "spring" ease
	/// rather than the expo ease used on the way in. Settings and Store are not moved here, so they
	/// stay where the scene placed them while other pages show.
	/// </summary>
	void DeTweenMainMenu()
	{
		iTween.MoveTo(Play.gameObject, iTween.Hash("x",PlayPrePos.x,"y",PlayPrePos.y, "time", 1.9, "delay", 0.1, "easetype","spring"));
		iTween.MoveTo(Share.gameObject, iTween.Hash("x",SharePrePos.x,"y",SharePrePos.y, "time", 1.9, "delay", 0.1, "easetype","spring"));
		iTween.MoveTo(MGamesMenu.gameObject, iTween.Hash("x",MGamesMenuPrePos.x,"y",MGamesMenuPrePos.y, "time", 1.9, "delay", 0.1, "easetype","spring"));
		iTween.MoveTo(LBoardMenu.gameObject, iTween.Hash("x",LBoardMenuPrePos.x,"y",LBoardMenuPrePos.y, "time", 1.9, "delay", 0.1, "easetype","spring"));
		iTween.MoveTo(AchMenu.gameObject, iTween.Hash("x",AchMenuPrePos.x,"y",AchMenuPrePos.y, "time", 1.9, "delay", 0.1, "easetype","spring"));
		iTween.MoveTo(Title.gameObject, iTween.Hash("x",TitleMenuPrePos.x,"y",TitleMenuPrePos.y, "time", 1.9, "delay", 0.1, "easetype","spring"));
	}

	/*SETTINGS TWEENS AND DETWEENS - GO TO / BACK TO IN PAGE*/
	void TweenSettings()
	{
		// The settings textures go to their fixed targets. PromoSetting is sized in Start but not
		// moved here or in DeTweenSettings.
		iTween.MoveTo(HomeSet.gameObject, iTween.Hash("x",HomeSetPos.x,"y",HomeSetPos.y, "time", 1.9, "delay", 0.1, "easetype","spring"));
		iTween.MoveTo(MGamesSet.gameObject, iTween.Hash("x",MGamesSetPos.x,"y",MGamesSetPos.y, "time", 1.9, "delay", 0.1, "easetype","spring"));
		iTween.MoveTo(SoundSet.gameObject, iTween.Hash("x",SoundSetPos.x,"y",SoundSetPos.y, "time", 1.9, "delay", 0.1, "easetype","spring"));
		iTween.MoveTo(LogoSet.gameObject, iTween.Hash("x",LogoSetPos.x,"y",LogoSetPos.y, "time", 1.9, "delay", 0.1, "easetype","spring"));
	}
	
	void DeTweenSettings()
	{
		iTween.MoveTo(HomeSet.gameObject, iTween.Hash("x",HomeSetPrePos.x,"y",HomeSetPrePos.y, "time", 1.9, "delay", 0.1, "easetype","spring"));
		iTween.MoveTo(MGamesSet.gameObject, iTween.Hash("x",MGamesSetPrePos.x,"y",MGamesSetPrePos.y, "time", 1.9, "delay", 0.1, "easetype","spring"));
		iTween.MoveTo(SoundSet.gameObject, iTween.Hash("x",SoundSetPrePos.x,"y",SoundSetPrePos.y, "time", 1.9, "delay", 0.1, "easetype","spring"));
		iTween.MoveTo(LogoSet.gameObject, iTween.Hash("x",LogoSetPrePos.x,"y",LogoSetPrePos.y, "time", 1.9, "delay", 0.1, "easetype","spring"));
	}

	/*STORE TWEENS AND DETWEENS - GO TO / BACK TO IN PAGE*/
	void TweenStore()
	{
		// Store items are staggered by column, left to right. Delays of 0.1, 0.3 and 0.5 s send
		// NoAdds and Buy1 first, then UnlockCrocs and Buy2, then UnlockCnL and Buy3. With the 0.5
		// s duration, the columns finish at 0.6, 0.8 and 1.0 s.
		iTween.MoveTo(HomeStore.gameObject, iTween.Hash("x",HomeStorePos.x,"y",HomeStorePos.y, "time", 0.5, "delay", 0.1, "easetype","easeOutExpo"));
		iTween.MoveTo(NoAdds.gameObject, iTween.Hash("x",NoAddsPos.x,"y",NoAddsPos.y, "time", 0.5, "delay", 0.1, "easetype","easeOutExpo"));
		iTween.MoveTo(UnlockCnL.gameObject, iTween.Hash("x",UnlockCnLPos.x,"y",UnlockCnLPos.y, "time", 0.5, "delay", 0.5, "easetype","easeOutExpo"));
		iTween.MoveTo(TitleStore.gameObject, iTween.Hash("x",TitleStorePos.x,"y",TitleStorePos.y, "time", 0.5, "delay", 0.1, "easetype","easeOutExpo"));
		iTween.MoveTo(UnlockCrocs.gameObject, iTween.Hash("x",UnlockCrocsPos.x,"y",UnlockCrocsPos.y, "time", 0.5, "delay", 0.3, "easetype","easeOutExpo"));
		iTween.MoveTo(Buy1.gameObject, iTween.Hash("x",Buy1Pos.x,"y",Buy1Pos.y, "time", 0.5, "delay", 0.1, "easetype","easeOutExpo"));
		iTween.MoveTo(Buy2.gameObject, iTween.Hash("x",Buy2Pos.x,"y",Buy2Pos.y, "time", 0.5, "delay", 0.3, "easetype","easeOutExpo"));
		iTween.MoveTo(Buy3.gameObject, iTween.Hash("x",Buy3Pos.x,"y",Buy3Pos.y, "time", 0.5, "delay", 0.5, "easetype","easeOutExpo"));
	}

	void DeTweenStore()
	{
		// The leaving store uses the slower 1.9 s spring, the same timing as the other outgoing
		// pages, so it is still moving when the next page starts after the one-second Invoke.
		iTween.MoveTo(HomeStore.gameObject, iTween.Hash("x",HomeStorePrePos.x,"y",HomeStorePrePos.y, "time", 1.9, "delay", 0.1, "easetype","spring"));
		iTween.MoveTo(NoAdds.gameObject, iTween.Hash("x",NoAddsPrePos.x,"y",NoAddsPrePos.y, "time", 1.9, "delay", 0.1, "easetype","spring"));
		iTween.MoveTo(UnlockCnL.gameObject, iTween.Hash("x",UnlockCnLPrePos.x,"y",UnlockCnLPrePos.y, "time", 1.9, "delay", 0.1, "easetype","spring"));
		iTween.MoveTo(TitleStore.gameObject, iTween.Hash("x",TitleStorePrePos.x,"y",TitleStorePrePos.y, "time", 1.9, "delay", 0.1, "easetype","spring"));
		iTween.MoveTo(UnlockCrocs.gameObject, iTween.Hash("x",UnlockCrocsPrePos.x,"y",UnlockCrocsPrePos.y, "time", 1.9, "delay", 0.1, "easetype","spring"));
		iTween.MoveTo(Buy1.gameObject, iTween.Hash("x",Buy1PrePos.x,"y",Buy1PrePos.y, "time", 1.9, "delay", 0.1, "easetype","spring"));
		iTween.MoveTo(Buy2.gameObject, iTween.Hash("x",Buy2PrePos.x,"y",Buy2PrePos.y, "time", 1.9, "delay", 0.1, "easetype","spring"));
		iTween.MoveTo(Buy3.gameObject, iTween.Hash("x",Buy3PrePos.x,"y",Buy3PrePos.y, "time", 1.9, "delay", 0.1, "easetype","spring"));
	}
	

	//Changing the Size of the GUITextures to fit the screen(different in Aspects too)
	void GuiTextureSizer( GUITexture texture, float textureWidth, float textureHeight )
	{
		// The inset starts at 0,0, so the texture's lower-left corner sits at its transform
		// position and it grows right and up. Width and height scale separately. An 84 by 84
		// button on a 1920 by 1080 screen becomes 1920*84/1280 = 126 by 1080*84/800 = 113.4
		// pixels, so shapes stretch when the screen is not 16:10.
		texture.pixelInset = new Rect(0, 0, Screen.width * (textureWidth/buildTexPageWidth), Screen.height * (textureHeight/buildTexPageHeight));
	}
}
