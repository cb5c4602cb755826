/*
 * Runs the start screen with immediate-mode GUI buttons laid out on a 946x710 reference canvas and
 * scaled to the real screen. It shows the menu or the help page by swapping the texture on a
 * shared material. Awake asks the external handler to initialize and show bottom banner ads, and
 * Start records the scale ratios and places the score labels. onStart must run before the menu is
 * usable, because it sets the background clip, enters the main-menu state and restores the saved
 * mute setting. The flags mfIsOnMainMenu, mfIsOnHelp and mbEnabled decide which buttons OnGUI
 * draws and what Escape does, and mute state is shared with other screens through the Soundinfo
 * preference.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SocialPlatforms;
public class MainMenu : MonoBehaviour {
	
	public SceneHandler 	_OS_SceneHandler;
	public AudioClip 		_MenuBGSound;
	
	public 	GameObject 		GenerateclickSound;
	public  GameObject		GenerateBGSound;
	
	public GUIStyle	 		_playBtnStyle;
	public GUIStyle	 		_creditsBtnStyle;
	public GUIStyle	 		_helpBtnStyle;
	public GUIStyle	 		_SettingsBtnStyle;
	public GUIStyle	 		_highScoreBtnStyle;
	public GUIStyle			_PurchaseItem;
	public GUIStyle			_RestorePurchase;
	public GUIStyle			_downloadMoreGames;
	public GUIStyle 		_facebook,_twitter;
	
	public	GUIStyle			_menuStyle;
	public 	GUIStyle			_soundBtn;
	public 	Texture2D 			_soundBtnUp;
	public 	Texture2D 			_soundBtnDown;
	public 	GUIText				HighScore;
	public	GUIText				CurrentScore;
	
	public 	Material			_MainMenuPlaneMat;
	public 	Texture2D 			_CreditsPage;
	public 	Texture2D 			_MainMenuPage;
	public 	Texture2D 			_HelpPage;
	public 	Texture2D 			_Tangled;
	public 	Texture2D 			_UnTangled;
	
	/// <summary>
	/// When true, OnGUI draws nothing; Crosspromotionquit clears it.
	/// </summary>
	private	bool				mbCrossPromotion = false;
	private float 				mfHR=1f;
	private float 				mfWR=1f;
	
	/// <summary>
	/// Saved mute flag, where 1 means muted and 0 means sound on; it is static, so every instance
	/// shares it.
	/// </summary>
	public	static int			miValue;
	
	/// <summary>
	/// Seconds left before the help picture switches from tangled to untangled; it is reset to
	/// _delay each time the main menu is entered.
	/// </summary>
	private	float				mfCounter = 2f;
	public	float				_delay = 2f;
	
	private int 				miHighScore,miCurrentScore;
	[SerializeField]
	private bool				mfIsOnMainMenu=false;
	[SerializeField]
	private bool 				mfIsOnHelp=false;
	private bool 				mbCount=false;
	private bool				mbUntangled=false;
	/// <summary>
	/// Set two seconds after the main menu is shown by the delay coroutine, and cleared when
	/// leaving a sub-page.
	/// </summary>
	public 	bool				mbOneTime = false;
	
	/// <summary>
	/// True while a page or popup opened from the menu is showing; Escape only returns to the menu
	/// when it is set.
	/// </summary>
	public 	bool				mbEnabled=false;
	
	private	bool				mbFirstTimeBackPressed = false;
	public	bool				_showCurrentScore = false;
	private bool 				mbCustomBuild=false;
	
	public	GameObject 				SettingPrefab;
	/// <summary>
	/// Static flag that marks the settings popup as open, so the settings button cannot open a
	/// second one while it exists.
	/// </summary>
	public	static bool				SettingsPage = false;
	
	public			static 	MainMenu 		_Instance = null;
	
	void Awake(){

		ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Initialize,string.Empty,null);	
		ExternalInterfaceHandler.Instance.ExternalBackGroundAds = eEXTERNAL_BackGround_FullAds.Activate;
		ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Show_Banner_Bottom_Ads,string.Empty,null);	
	}
	
	void Start () {
		
	 	_Instance		= this;
		// Scale from the 946x710 layout to the screen: a 1892-pixel-wide screen gives mfWR 2, so a
		// button placed at x 100 lands at x 200.
		mfWR 				= Screen.width/946f;
		mfHR 				= Screen.height/710f;
		
		// Stretches the object to the screen in proportion and flattens its depth to near zero.
		transform.localScale =  new Vector3(transform.localScale.x*mfWR, transform.localScale.y*mfHR, 0.0001f);
		
		InitializeScore();
		// Three width bands set label position and font size; a width of exactly 500 or 1000
		// matches no branch and keeps the values set in the scene.
		if(Screen.width>1000){
			HighScore.transform.position		=	new Vector3(0.7f,0.25f,0);
			CurrentScore.transform.position 	=	new Vector3(0.7f,0.35f,0);
			HighScore.fontSize 					= 	40;
			CurrentScore.fontSize 				= 	35;
		}else if(Screen.width>500 && Screen.width<1000){
			HighScore.transform.position		=	new Vector3(0.775f,0.25f,0);
			CurrentScore.transform.position 	=	new Vector3(0.75f,0.35f,0);
			HighScore.fontSize 					= 	30;
			CurrentScore.fontSize 				= 	25;
		}else if(Screen.width<500){
			HighScore.transform.position		=	new Vector3(0.75f,0.25f,0);
			CurrentScore.transform.position 	=	new Vector3(0.75f,0.325f,0);
			HighScore.fontSize 					= 	30;
			CurrentScore.fontSize 				= 	25;
		}
		Debug.Log(ExternalInterfaceHandler.Instance.BuildType);
		// In Custom builds OnGUI does not draw the high-score button.
		if(ExternalInterfaceHandler.Instance.BuildType == eEXTERNAL_Build_Type.Custom){
			mbCustomBuild	=	true;
		}
	}
	
	
	public void onStart(){
		
		// Restarts the music only when a different clip is loaded, so returning to the menu does
		// not restart a tune that is already playing.
		if(GenerateBGSound.GetComponent<AudioSource>().clip	!= _MenuBGSound){
			GenerateBGSound.GetComponent<AudioSource>().clip 	= _MenuBGSound;
			GenerateBGSound.GetComponent<AudioSource>().Play();
		}
		onMainMenu();
		HighScore.material.color		=	Color.black;
		CurrentScore.material.color 	=	Color.black;
		// GetInt returns 0 for a key that was never saved, so a fresh install starts with sound
		// on.
		miValue							= 	PlayerPrefs.GetInt("Soundinfo");
		SetMute(miValue);
		mbOneTime = true;
	}
	
	void Update(){
	
		// Counts down only after the help page starts it; at zero OnGUI draws the untangled
		// picture instead.
		if(mbCount){
				mfCounter-=Time.deltaTime;
				if(mfCounter<=0){
					mbUntangled=true;
					mbCount =	false;
				}
		}
		if (Input.GetKeyDown(KeyCode.Escape)) {
			// Escape on the main menu asks the external handler to quit the application; on a
			// sub-page it returns to the menu, the same as the menu button in OnGUI.
			if(mfIsOnMainMenu){
				Crosspromotionquit();
			}else if(!mfIsOnMainMenu&&Input.GetKeyDown(KeyCode.Escape)&&mbEnabled){
				
				mbEnabled = false;
				mbOneTime = false;
				PlayClickSound();
				onMainMenu();
				
				if(ExternalInterfaceHandler.Instance.BuildType == eEXTERNAL_Build_Type.FreeWithAlphonso){
					// The settings popup is found by its clone name; if it is present it is
					// destroyed and the static flag is cleared so the settings button works again.
					if( GameObject.Find("OptOutPOpUp(Clone)")){
						SettingsPage = true;
					}	
					if( SettingsPage){
						Destroy( GameObject.Find("OptOutPOpUp(Clone)"));
						SettingsPage =	false;
					}
				}
			}
		}
	}
	
	void Crosspromotionquit(){
		mbCrossPromotion = false;
		ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.ApplicationQuit,string.Empty,null);
	}
	
	void OnGUI(){
		
		if(mbCrossPromotion){
			return;	
		}
		
		if(mfIsOnMainMenu){
			if(mbCustomBuild == false){
				// Sums the saved per-level scores and keeps the total as the high score when it
				// equals or beats the saved one. With levelsCompleted 4 the loop reads levels 1, 2
				// and 3; with 0 or 1 it reads none and the total is 0.
				if(GUI.Button(new Rect(100*mfWR,215*mfHR,175*mfWR,175*mfHR),"",_highScoreBtnStyle)){
					mbEnabled = true;
					PlayClickSound();
					miHighScore=0;
					miCurrentScore	=	0;
					int 	miLevelsCompleted		=	PlayerPrefs.GetInt("levelsCompleted");
					for(int _i=1;_i<miLevelsCompleted;_i++){
						miHighScore = miHighScore+PlayerPrefs.GetInt("ScoreofLevel"+_i);
						Debug.Log("miHighScore"+miHighScore);
					}
					miCurrentScore = miHighScore;
					if(miCurrentScore >= PlayerPrefs.GetInt("HighScore")){
						PlayerPrefs.SetInt("HighScore",miCurrentScore);
						Debug.Log("miCurrentScore"+miCurrentScore);
					}
					
					ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Show_Score,"",null);	
				}
			}
				
				// Quality settings are global, so the raised values stay in effect after the scene
				// loads.
				if(GUI.Button(new Rect(450*mfWR,220*mfHR,175*mfWR,175*mfHR),"",_playBtnStyle)){
					QualitySettings.pixelLightCount=3;
					QualitySettings.masterTextureLimit=0;
					QualitySettings.anisotropicFiltering=AnisotropicFiltering.Enable;
					QualitySettings.antiAliasing = 4;
					_OS_SceneHandler.LoadScene(eLevels.LOCKINGMECHANISM);
					
				}
				
				if(GUI.Button(new Rect(675*mfWR,350*mfHR,175*mfWR,175*mfHR),"",_helpBtnStyle)){
					mfIsOnMainMenu = false;
					mbEnabled = true;
					PlayClickSound();
					onHelpPage();
					
				}
				if(ExternalInterfaceHandler.Instance.BuildType == eEXTERNAL_Build_Type.FreeWithAlphonso){
					// The settings button appears only for this one build type and is ignored
					// while its popup is open; other builds draw the sound toggle in the same
					// spot.
					if(GUI.Button(new Rect(260*mfWR,370*mfHR,175*mfWR,175*mfHR),"",_SettingsBtnStyle)&&!SettingsPage){	
						mfIsOnMainMenu = false;
						mbEnabled = true;
						PlayClickSound();
						Instantiate(SettingPrefab);
					}
				}
			
		
			if((ExternalInterfaceHandler.Instance.BuildType != eEXTERNAL_Build_Type.FreeWithAlphonso)){
				if(GUI.Button(new Rect(260*mfWR,370*mfHR,175*mfWR,175*mfHR),"",_soundBtn)){
					// Flips between 0 and 1 and saves the choice before applying it, so other
					// screens read the same value.
					switch(miValue){
						case 0:
								PlayerPrefs.SetInt("Soundinfo",1);
						miValue = 1;
						SetMute(miValue);
						break;
					case 1:
						PlayClickSound();
						PlayerPrefs.SetInt("Soundinfo",0);
						miValue = 0;
						SetMute(miValue);
						break;
					}
				}
			}
		}
		
		// Every page other than the main menu gets a back button that returns to the menu and
		// removes the settings popup if one is open.
		if(!mfIsOnMainMenu){
			if(GUI.Button(new Rect(20*mfWR,30*mfHR,120*mfWR,75*mfHR),"",_menuStyle)){
				mbEnabled = false;
				mbOneTime = false;
				
				PlayClickSound();
				onMainMenu();
				
				if(ExternalInterfaceHandler.Instance.BuildType == eEXTERNAL_Build_Type.FreeWithAlphonso){
					if( GameObject.Find("OptOutPOpUp(Clone)")){
						SettingsPage = true;
					}	
					
					if( SettingsPage){
						Destroy( GameObject.Find("OptOutPOpUp(Clone)"));
						SettingsPage =	false;
					}
				}
			}
		}
		
		if (mfIsOnHelp&&!mfIsOnMainMenu){
			// Shows the tangled picture until the Update countdown sets mbUntangled.
			if(mbUntangled){
				GUI.DrawTexture(new Rect(60*mfWR,190*mfHR,_UnTangled.width*mfWR,_UnTangled.height*mfHR),_UnTangled);
			}else
			GUI.DrawTexture(new Rect(60*mfWR,190*mfHR,_Tangled.width*mfWR,_Tangled.height*mfHR),_Tangled);
		}	
		
	}
	
	/// <summary>
	/// Resets every page flag and the help countdown, hides both score labels, and starts the
	/// two-second timer that sets mbOneTime.
	/// </summary>
	void onMainMenu(){
		_MainMenuPlaneMat.mainTexture = _MainMenuPage;
		mfIsOnMainMenu = true;
		mfIsOnHelp = false;
		mbUntangled=false;
		mfCounter 	= _delay;
		HighScore.enabled		=	false;
		CurrentScore.enabled	=	false;
		// The coroutine is started by name, so this string must match the method name.
		StartCoroutine("delay");
		
	}

	IEnumerator delay(){
		yield return new WaitForSeconds(2);
			mbOneTime = true;

	}
	
	void onCreditPage(){
		_MainMenuPlaneMat.mainTexture = _CreditsPage;
	}
	
	void onHelpPage(){
		print("_MainMenuPlaneMat = ");
		_MainMenuPlaneMat.mainTexture = _HelpPage;
		// Starting the countdown does not reset mfCounter; it relies on onMainMenu having set it
		// to _delay.
		mfIsOnHelp = true;
		mbCount = true;
	}
	
	void InitializeScore(){
		int miLevelsCompleted	=	PlayerPrefs.GetInt("levelsCompleted");
		for(int _i=1;_i<miLevelsCompleted;_i++){
			Debug.Log("score_"+PlayerPrefs.GetInt("ScoreofLevel"));
		}
	}
	
	public	void PlayClickSound (){
		
		GenerateclickSound.GetComponent<AudioSource>().Play();
	}
	
	/// <summary>
	/// 1 mutes the click and music sources and shows the pressed sound-button texture; 0 unmutes
	/// them and plays a click. The texture swap is skipped for the build type that has no sound
	/// button here. Any other value changes nothing.
	/// </summary>
	public void SetMute(int miValue){
		switch(miValue){
		case 1:
			if(ExternalInterfaceHandler.Instance.BuildType != eEXTERNAL_Build_Type.FreeWithAlphonso){
				_soundBtn.normal.background = _soundBtnDown;
			}
			GenerateclickSound.GetComponent<AudioSource>().mute = true;
			GenerateBGSound.GetComponent<AudioSource>().mute = true;
			
			break;
		case 0:
			GenerateclickSound.GetComponent<AudioSource>().mute = false;
			GenerateBGSound.GetComponent<AudioSource>().mute = false;
			PlayClickSound();
			if(ExternalInterfaceHandler.Instance.BuildType != eEXTERNAL_Build_Type.FreeWithAlphonso){
				_soundBtn.normal.background = _soundBtnUp;
			}
			break;	
		}
	}
	
}
