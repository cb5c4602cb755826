/*
 * Draws the game's pop-ups (level completed, quit prompt, game completed and three how-to-play
 * panels) from OnGUI, picking each by its public _show flag. Button presses become GameManager,
 * SceneHandler, PlayAreaMenu and ad-request calls. onStart must run first to copy GameManager's
 * screen ratios, which scale every rectangle, and onLevelLoaded clears all flags between levels.
 * The three large pop-ups slide down: OnGUI sets _runCounter, Update moves mfStartPosY toward
 * mfEndPosY and then sets mbEnablePopUpBtns. After that, OnGUI reveals the earned stars and sets
 * _EnableButton, which most buttons and the Escape key wait for.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class PopUpManager : MonoBehaviour
{
	/// <summary>
	/// Gates the basic how-to-play panel; closing the panel clears it and onStart sets it again.
	/// </summary>
	public bool _OneTimeShow=true;
	
	public GameManager _OS_GameManager;
	public SceneHandler _OS_SceneHandler;
	public GameObject _GenerateStarSound;
	
	public bool _showLevelCompletedPopUp;
	public bool _showGameOverPopUp;
	public bool _showSlotHowtoPlayPopUp;
	public bool _showHowToPlayBasic;
	public bool _showFixedSlotHowtoPlayPopUp;
	public bool _showWantToQuitPopUp;
	public bool _showGameCompletedPopUp;
	/// <summary>
	/// Set once the star reveal finishes; most buttons and the Escape handler in Update act only
	/// while it is true, and each action clears it first so a press is handled once.
	/// </summary>
	public bool _EnableButton;
	public bool _showStars;
	public bool _isNxtEnabled;
	
	public Texture2D _LevelCompleted;
	public Texture2D _wantToQuit;
	public Texture2D _GameCompleted;
	
	public Texture _star;
	public Texture _Darkstar;
	
	public Texture2D _howToPlayBG;
	public Texture2D _beforeUntanggle;
	public Texture2D _afterUntanggle;
	public Texture2D _howToPlaySlots;
	public Texture2D _howToPlayFix;
	
	public GUIStyle _closeBtn;
	public GUIStyle _yesStyle;
	public GUIStyle _noStyle;
	public GUIStyle _nextlevelstyle;
	public GUIStyle _menustyle;
	public GUIStyle _replaystyle;
	
	/// <summary>
	/// While true, Update slides the pop-up down and clears it when the slide ends; OnGUI sets it
	/// again on each call while the pop-up stays up, which leaves the position where it stopped.
	/// </summary>
	public bool _runCounter;
	/// <summary>
	/// Cleared while a how-to-play panel is drawn and set back one second later by invoking
	/// _BackbuttonTest.
	/// </summary>
	public bool _Backbutton = true;
	public bool _OneTimeShowSlot = true;
	public bool _OneTimeShowFix = true;
	
	private bool mbChange;
	private bool mbShowFirstStar;
	private bool mbShowSecondStar;
	private bool mbShowThirdStar;
	/// <summary>
	/// Makes the star reveal in OnGUI start only once per level; onLevelLoaded clears it.
	/// </summary>
	private bool mbStarShown;
	private bool mbEnablePopUpBtns;
	private bool mbOneTime;
	
	/// <summary>
	/// Width and height ratios copied from GameManager in onStart; every pop-up rectangle is laid
	/// out in fixed units and multiplied by them.
	/// </summary>
	private float mfWR = 1;
	private float mfHR = 1;
	public int _StarCount;
	
	/// <summary>
	/// Current and target top edge of the sliding pop-ups, in layout units. Starting at -700 puts
	/// the panel above the screen, and at 1800 units per second it covers the 730 units to 30 in
	/// about 0.4 s.
	/// </summary>
	private float mfStartPosY = -700;
	private float mfEndPosY = 30;
	
	private bool mbPause;
	
	/// <summary>
	/// While true, OnGUI draws nothing and Update ignores Escape.
	/// </summary>
	public bool _CrosPromotion = false;
	
	private void Awake()
	{

	}
	
	void Start()
	{
		mbPause = false;
		_isNxtEnabled = true;
	}
	
	/// <summary>
	/// Until this runs both ratios stay 1; it also re-arms the basic how-to-play panel and resets
	/// its image swap.
	/// </summary>
	public void onStart()
	{
		mfWR = _OS_GameManager.mfWidthRatio;
		mfHR = _OS_GameManager.mfHeightRatio;
		_OneTimeShow=true;
		mbChange = false;
		mbOneTime = true;
	}
	
	void Update()
	{
		// MoveTowards never overshoots and the loop stops once within 5 units of the target, so
		// the panel rests between 25 and 30; mbEnablePopUpBtns then opens the star reveal and the
		// quit prompt's buttons.
		if(_runCounter)
		{
			if(_runCounter  && mfStartPosY <= mfEndPosY - 5){
				mfStartPosY = Mathf.MoveTowards(mfStartPosY, mfEndPosY, Time.deltaTime *1800);			
			}
			else
			{
				_runCounter = false;
				mbEnablePopUpBtns = true;
			}
		}
		// Escape leaves for the main menu once buttons are enabled, and asks the external layer to
		// show the bottom banner and reactivate full-screen background ads.
		if(Input.GetKeyDown(KeyCode.Escape) && _EnableButton && _CrosPromotion == false)
		{
			CrossPromotionBackButton();
			Debug.Log("back from level complete");
			ExternalInterfaceHandler.Instance.ExternalBackGroundAds = eEXTERNAL_BackGround_FullAds.Activate;
			ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Show_Banner_Bottom_Ads, string.Empty, null);
		}
		
	}
	/// <summary>
	/// Clears _EnableButton before loading scene 0 and, unlike CrossPromotionMainMenu, also
	/// re-enables GameManager's Create component.
	/// </summary>
	void CrossPromotionBackButton()
	{
		_EnableButton=false;
		LoadLevel(0);
		_CrosPromotion = false;
		PlayAreaMenu.instance.GetComponent<PlayAreaMenu>().enabled = true;
		_OS_GameManager.GetComponent<Create>().enabled = true;
	}
	/// <summary>
	/// Rewinds the slide to -700 and locks the buttons, but only while _EnableButton is false, so
	/// calling it while a pop-up's buttons are live changes nothing.
	/// </summary>
	public void loadStartUpValues()
	{
		if(!_EnableButton)
		{
			mfStartPosY				=	-700;
			mfEndPosY				=	30;
			mbEnablePopUpBtns		=	false;
		}
	}
	
	void CrossPromotionMainMenu()
	{
		_EnableButton=false;
		LoadLevel(0);
		_CrosPromotion = false;
		PlayAreaMenu.instance.GetComponent<PlayAreaMenu>().enabled = true;
	}
	/// <summary>
	/// Closes the level-completed pop-up before asking GameManager to replay, then gives input back
	/// to PlayAreaMenu and shows the GUI text.
	/// </summary>
	void CrossPromotionRestart()
	{
		_EnableButton=false;
		_OS_GameManager.onLvlCompletedPopUpExit();
		_OS_GameManager.onReplayBtnClick();
		_CrosPromotion = false;
		PlayAreaMenu.instance.GetComponent<PlayAreaMenu>().enabled = true;
		_OS_GameManager.GUIText.SetActive(true);
	}
	/// <summary>
	/// Asks for the next level before closing the pop-up; PlayAreaMenu comes back 0.5 s later
	/// through Invoke, which finds Waitforsecs by name, so renaming that method breaks it without
	/// an error.
	/// </summary>
	void CrossPromotionNext()
	{
		_EnableButton=false;
		_OS_GameManager.onNextLevelBtnClick();
		_OS_GameManager.onLvlCompletedPopUpExit();
		_CrosPromotion = false;
		Invoke("Waitforsecs", 0.5f);
		_OS_GameManager.GUIText.SetActive(true);
	}
	void Waitforsecs()
	{
		PlayAreaMenu.instance.GetComponent<PlayAreaMenu>().enabled = true;
	}
	/// <summary>
	/// Quit confirmed: sets the game state to Play, then loads the main menu and closes the prompt.
	/// </summary>
	void Crosspromotionyes()
	{
		_OS_GameManager.instance.State = _eState.Play;
		_EnableButton = false;
		LoadLevel(0);
		_showWantToQuitPopUp = false;
		_CrosPromotion = false;
		PlayAreaMenu.instance.GetComponent<PlayAreaMenu>().enabled = true;
	}
	
	/// <summary>
	/// Unity calls OnGUI once per GUI event, so several times a frame; each block redraws its
	/// pop-up on every call while its flag is set, and GUI.Button returns true only on the event
	/// that completes a click.
	/// </summary>
	void OnGUI(){
		
		if(_CrosPromotion) return;
		
		if(_showLevelCompletedPopUp)
		{
			_runCounter = true;
			_OS_GameManager.onPopUpShowing();
			// Centred: the 600-unit-wide panel starts 300 scaled units left of the screen centre,
			// and its top follows mfStartPosY while sliding.
			GUI.DrawTexture(new Rect(Screen.width/2 - (600*(mfWR))/2,mfStartPosY*mfHR,600*mfWR,564*mfHR),_LevelCompleted);
			
			// The three buttons share a row 240 units below the panel top; relative to the centre,
			// menu spans -160 to -60, replay -50 to 50 and next 62.5 to 162.5, all times mfWR.
			if(GUI.Button(new Rect(Screen.width/2+(100*mfWR)/1.6f,(mfStartPosY+240)*mfHR,100*mfWR,100*mfHR), string.Empty, _nextlevelstyle))
			{
				// Next also needs _isNxtEnabled, which Start sets true.
				if(_EnableButton && _isNxtEnabled){
					ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Hide_Banner_Ads, string.Empty, null);
					ExternalInterfaceHandler.Instance.ExternalBackGroundAds = eEXTERNAL_BackGround_FullAds.Deactivate;
					CrossPromotionNext();
				}
			}
			if(GUI.Button(new Rect(Screen.width/2-(100*mfWR)/2,(mfStartPosY+240)*mfHR,100*mfWR,100*mfHR), string.Empty, _replaystyle))
			{
				if(_EnableButton){
					CrossPromotionRestart();
				}
			}
			if(GUI.Button(new Rect(Screen.width/2-(160*mfWR),(mfStartPosY+240)*mfHR,100*mfWR,100*mfHR), string.Empty, _menustyle))
			{
				if(_EnableButton){
					ExternalInterfaceHandler.Instance.ExternalBackGroundAds = eEXTERNAL_BackGround_FullAds.Activate;
					ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Show_Banner_Bottom_Ads, string.Empty, null);
					CrossPromotionMainMenu();
				}
			}
			// Dark placeholder stars ride with the sliding panel; the middle one is raised by half
			// a star height.
			if(_showStars)
			{
				GUI.DrawTexture(new Rect(400 * mfWR,(mfStartPosY+363) * mfHR,_star.width*mfWR,_star.height*mfHR),_Darkstar);
				GUI.DrawTexture(new Rect((400+_star.width) * mfWR,(mfStartPosY+363-(_star.height/2)) * mfHR,_star.width*mfWR,_star.height*mfHR),_Darkstar);
				GUI.DrawTexture(new Rect((400+2*_star.width) * mfWR,(mfStartPosY+363) * mfHR,_star.width*mfWR,_star.height*mfHR),_Darkstar);
			}
		}
		
		// Shows _beforeUntanggle first; the Delay coroutine sets mbChange after two seconds, which
		// swaps in _afterUntanggle. Create is disabled while the panel is up.
		if(_showHowToPlayBasic && _OneTimeShow)
		{
			_OS_GameManager.GetComponent<Create>().enabled = false;
			_Backbutton = false;
			_OS_GameManager.onPopUpShowing();
			GUI.DrawTexture(new Rect(0*mfWR,-70*mfHR,1024*mfWR,768*mfHR),_howToPlayBG);
			if(!mbChange)
			{
				GUI.DrawTexture(new Rect(90*mfWR,140*mfHR,_beforeUntanggle.width*mfWR,_beforeUntanggle.height*mfHR),_beforeUntanggle);
			}
			else
			{
				GUI.DrawTexture(new Rect(70*mfWR,140*mfHR,_afterUntanggle.width*mfWR,_afterUntanggle.height*mfHR),_afterUntanggle);
			}
			
			// StartCoroutine with a string looks the coroutine up by name, so Delay must keep its
			// name.
			StartCoroutine("Delay");
			
			// Closing clears _OneTimeShow, so the panel stays hidden until onStart runs again;
			// _Backbutton returns one second later.
			if(GUI.Button(new Rect(40*mfWR,95*mfHR,60*mfWR,60*mfHR), string.Empty, _closeBtn)|| Input.GetKeyDown(KeyCode.Escape))
			{
				_OneTimeShow	=	false;
				_OS_GameManager.GetComponent<Create>().enabled = true;
				_OS_GameManager.onHowToPlayPopUpExit();
				Invoke("_BackbuttonTest",1);
			}
		}
		
		
		// The slot and fixed-slot panels follow the same pattern, each with its own one-time flag
		// that closing clears and onStart does not re-arm.
		if(_showSlotHowtoPlayPopUp && _OneTimeShowSlot)
		{
			_Backbutton = false;
			_OS_GameManager.GetComponent<Create>().enabled = false;
			_OS_GameManager.onPopUpShowing();
			GUI.DrawTexture(new Rect(200*mfWR,250*mfHR,_howToPlaySlots.width*mfWR,_howToPlaySlots.height*mfHR),_howToPlaySlots);
			
			if(GUI.Button(new Rect(790*mfWR,220*mfHR,60*mfWR,60*mfHR), string.Empty, _closeBtn)|| Input.GetKeyDown(KeyCode.Escape))
			{
				_OneTimeShowSlot	=	false;
				_OS_GameManager.onHowToPlayPopUpExit();
				_OS_GameManager.GetComponent<Create>().enabled = true;
			}
			Invoke("_BackbuttonTest",1);
		}
		
		if(_showFixedSlotHowtoPlayPopUp && _OneTimeShowFix)
		{
			_Backbutton = false;
			_OS_GameManager.onPopUpShowing();
			_OS_GameManager.GetComponent<Create>().enabled = false;
			GUI.DrawTexture(new Rect(200*mfWR,250*mfHR,_howToPlayFix.width*mfWR,_howToPlayFix.height*mfHR),_howToPlayFix);
			
			if(GUI.Button(new Rect(790*mfWR,220*mfHR,60*mfWR,60*mfHR), string.Empty, _closeBtn)|| Input.GetKeyDown(KeyCode.Escape))
			{
				_OneTimeShowFix	=	false;
				
				_OS_GameManager.onHowToPlayPopUpExit();
				_OS_GameManager.GetComponent<Create>().enabled = true;
			}
			Invoke("_BackbuttonTest",1);
		}
		// Create stays disabled while the prompt is up. Its buttons accept _EnableButton or
		// mbEnablePopUpBtns, so they work as soon as the slide ends without waiting for a star
		// reveal.
		if(_showWantToQuitPopUp)
		{
			_OS_GameManager.GetComponent<Create>().enabled = false;
			_runCounter = true;
			_OS_GameManager.onPopUpShowing();
			GUI.DrawTexture(new Rect(Screen.width/2 - (600*(mfWR))/2,mfStartPosY* mfHR,600*mfWR,564*mfHR),_wantToQuit);
			if(GUI.Button(new Rect(Screen.width/2-(100*mfWR),(mfStartPosY+275)* mfHR,100*mfWR,100*mfHR), string.Empty, _yesStyle)){
				if(_EnableButton || mbEnablePopUpBtns){		
					ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Show_Banner_Bottom_Ads, string.Empty, null);
					Crosspromotionyes();
					_OS_GameManager.GetComponent<Create>().enabled = true;
				}
			}
			if(GUI.Button(new Rect(Screen.width/2+(100*mfWR)/2.5f,(mfStartPosY+275)* mfHR,100*mfWR,100*mfHR), string.Empty, _noStyle)){
				if(_EnableButton || mbEnablePopUpBtns){		
					// No closes the prompt only when the state is Pause; in any other state it
					// just re-enables Create and deactivates background ads.
					if(_OS_GameManager.instance.State == _eState.Pause)
					{
						_EnableButton = false;
						_showWantToQuitPopUp = false;
						_OS_GameManager.onPopUpExit();
						_OS_GameManager.instance.State = _eState.Play;
					}
					_OS_GameManager.GetComponent<Create>().enabled = true;
					ExternalInterfaceHandler.Instance.ExternalBackGroundAds = eEXTERNAL_BackGround_FullAds.Deactivate;
				}
			}
			// Escape mirrors No, but sets Play through StateDelay at the end of the frame, so the
			// state still reads Pause for the rest of this frame.
			if(Input.GetKeyDown(KeyCode.Escape) && mbOneTime)
			{
				if(_EnableButton || mbEnablePopUpBtns)
				{
					if(_OS_GameManager.instance.State == _eState.Pause)
					{
						_EnableButton = false;
						_showWantToQuitPopUp = false;
						_OS_GameManager.onPopUpExit();
						StartCoroutine("StateDelay");
						_OS_GameManager.GetComponent<Create>().enabled = true;
						ExternalInterfaceHandler.Instance.ExternalBackGroundAds = eEXTERNAL_BackGround_FullAds.Deactivate;
					}
				}
			}
		}
		
		// Menu and replay sit 100 units left of and 40 units right of the centre; replay clears
		// the flag and closes the pop-up before GameManager replays.
		if(_showGameCompletedPopUp)
		{
			_runCounter = true;
			_OS_GameManager.onPopUpShowing();
			GUI.DrawTexture(new Rect(Screen.width/2 - (600*(mfWR))/2,mfStartPosY* mfHR,600*mfWR,564*mfHR),_GameCompleted);
			if(GUI.Button(new Rect(Screen.width/2-(100*mfWR),(mfStartPosY+250)* mfHR,100*mfWR,100*mfHR), string.Empty, _menustyle)){
				if(_EnableButton){			
					_EnableButton=false;
					LoadLevel(0);
				}
			}
			if(GUI.Button(new Rect(Screen.width/2+(100*mfWR)/2.5f,(mfStartPosY+250)* mfHR,100*mfWR,100*mfHR), string.Empty, _replaystyle)){
				if(_EnableButton){		
					_EnableButton=false;
					_showGameCompletedPopUp = false;
					_OS_GameManager.onPopUpExit();
					_OS_GameManager.onReplayBtnClick();
				}
			}
			if(_showStars)
			{
				GUI.DrawTexture(new Rect(400*mfWR,(mfStartPosY+363)* mfHR,_star.width*mfWR,_star.height*mfHR),_Darkstar);
				GUI.DrawTexture(new Rect((400+_star.width)*mfWR,(mfStartPosY+363-(_star.height/2))* mfHR,_star.width*mfWR,_star.height*mfHR),_Darkstar);
				GUI.DrawTexture(new Rect((400+2*_star.width)*mfWR,(mfStartPosY+363)* mfHR,_star.width*mfWR,_star.height*mfHR),_Darkstar);
			}
		}
		
		// _StarCount picks the reveal. With 0 the buttons enable at once with no star, and with 1
		// one star and one sound appear. With 2 or 3 a coroutine adds a star every 0.4 s and
		// enables the buttons after the last, so 3 stars take 0.8 s. Any other count sets nothing,
		// so the check repeats on every call.
		if(mbEnablePopUpBtns)
		{
			if(_showStars && !mbStarShown)
			{
				switch(_StarCount)
				{
					case 0:
						_EnableButton = true;
						mbStarShown = true;
						showAd();
						break;
					case 1:
						PlayStarSound();
						mbShowFirstStar = true;
						_EnableButton = true;
						mbStarShown = true;
						showAd();
						break;
					case 2:
						StartCoroutine("ShowTwoStar");
						mbStarShown = true;
						break;
					case 3:
						StartCoroutine("ShowThreeStar");	
						mbStarShown = true;
						break;
				}
			}
			
			// Gold stars use a fixed top of 390, which matches the dark row's mfStartPosY + 363
			// once the slide has stopped between 25 and 30, so they cover the placeholders.
			if(mbShowFirstStar)
			{
				GUI.DrawTexture(new Rect(400 * mfWR,390 * mfHR,_star.width*mfWR,_star.height*mfHR),_star);
			}
			if(mbShowSecondStar)
			{
				GUI.DrawTexture(new Rect((400+_star.width) * mfWR,(390 - (_star.height/2)) * mfHR,_star.width*mfWR,_star.height*mfHR),_star);
			}
			if(mbShowThirdStar)
			{
				GUI.DrawTexture(new Rect((400+2*_star.width) * mfWR,390 * mfHR,_star.width*mfWR,_star.height*mfHR),_star);
			}
		}
	}
	
	void _BackbuttonTest()
	{
		_Backbutton = true;
	}
	
	
	IEnumerator Delay()
	{
		yield return new WaitForSeconds(2);
		mbChange = true;
	}
	
	/// <summary>
	/// WaitForEndOfFrame resumes after the current frame has rendered.
	/// </summary>
	IEnumerator StateDelay()
	{
		yield return new WaitForEndOfFrame();
		_OS_GameManager.instance.State = _eState.Play;
	}

	private IEnumerator ShowTwoStar()
	{
		PlayStarSound();	
		mbShowFirstStar = true;
		yield return new WaitForSeconds(0.4f);
		PlayStarSound();	
		mbShowSecondStar = true;
		_EnableButton = true;
		showAd();
	}
	
	private IEnumerator ShowThreeStar()
	{
		PlayStarSound();	
		mbShowFirstStar = true;
		yield return new WaitForSeconds(0.4f);	
		PlayStarSound();	
		mbShowSecondStar = true;
		yield return new WaitForSeconds(0.4f);
		PlayStarSound();	
		mbShowThirdStar = true;
		_EnableButton = true;
		showAd();
	}
	
	/// <summary>
	/// Play restarts the clip if it is already playing, so each star gets its own sound start.
	/// </summary>
	void PlayStarSound()
	{
		_GenerateStarSound.GetComponent<AudioSource>().Play();
	}
	
	/// <summary>
	/// GameManager is told before SceneHandler switches roots; 0 is the main menu.
	/// </summary>
	void LoadLevel(int no)
	{
		_OS_GameManager.WhileChangingScene();
		_OS_SceneHandler.LoadScene (no);
	}
	
	/// <summary>
	/// Closes every pop-up and forgets the star reveal; the slide restarts from -300 here, not
	/// -700, and the one-time how-to-play flags are left alone.
	/// </summary>
	public void onLevelLoaded()
	{
		_EnableButton						=	false;
		mbEnablePopUpBtns					=	false;
		_showLevelCompletedPopUp 			=	false;
		_showGameOverPopUp 					=	false;
		_showSlotHowtoPlayPopUp 			=	false;
		_showHowToPlayBasic 				=	false;
		_showFixedSlotHowtoPlayPopUp 		=	false;
		_showWantToQuitPopUp 				=	false;
		_showGameCompletedPopUp				=	false;
		_runCounter							=	false;
		mfStartPosY 						=	-300;
		_showStars							=	false;	
		mbShowFirstStar						=	false;	
		mbShowSecondStar					=	false;	
		mbShowThirdStar						=	false;
		mbStarShown							=	false;
	}
	
	void showAd()
	{
		_OS_GameManager.showAd();
	}
	
	/// <summary>
	/// Takes input from PlayAreaMenu and hides the GUI text; the restart and next actions turn both
	/// back on.
	/// </summary>
	public void Disable()
	{
		PlayAreaMenu.instance.GetComponent<PlayAreaMenu>().enabled = false;
		_OS_GameManager.GUIText.SetActive(false);
	}
}
