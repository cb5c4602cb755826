/*
 * Runs the in-level heads-up display, with timer, remaining moves, level and score labels and
 * retry, menu and sound buttons drawn with immediate-mode GUI. onLevelLoad copies the level's move
 * and time budget from the Create component, and Update counts the timer down only while
 * _IsStartTimer is set and no pause or popup is active. The Pause and Resume pairs toggle the
 * flags that freeze the timer and disable the buttons. UpdateScore turns the level number, moves
 * left and whole seconds left into a score, saves it per level and rates it in stars against the
 * maximum computed at load.
 */
using UnityEngine;

public class PlayAreaMenu : MonoBehaviour 
{
	public Create				_OS_Create;
	public	GameManager					_OS_GameManager;
	public	PopUpManager				_OS_PopUpManager;
	public	SelectMove					_OS_SelectMove;
	public	GameObject					_GenerateBGSound;
	public	AudioClip					_PlayBGSound;
	public	GUIStyle					_retrystyle;
	public	GUIStyle					_menustyle;
	public	GUIStyle					_soundBtn;
	public 	Texture2D					_soundBtnUp;
	public 	Texture2D					_soundBtnDown;
	public	Texture2D					_levelTex;
	public  Texture2D					_timeTex;
	public	Texture2D					_moveTex;
	public 	Texture2D					_scoreTex;
	// SCENE REFERENCES
	public	GUIText						_moves;
	public	GUIText						_timer;
	public	GUIText						_level;
	public	GUIText						_score;
	// BOOLEANS
	public	bool						_IsPaused;
	public	bool						_IsStartTimer;
	public	bool						_disablePlayAreaBtns;
	public	bool						_IsOnPopUp;
	public 	bool						_IsAnimatinShowing;
	/// <summary>
	/// When true, OnGUI draws nothing.
	/// </summary>
	public	bool						_CrosPromotion;
	private	float						mfTimeDisplay = 0.0f;
	private	int 						miNo_of_Moves;
	/// <summary>
	/// Best possible score for the level, taken at load from the full move and time budget; the
	/// star rating divides by it.
	/// </summary>
	private	int							miMaxLevelScore;
	private	int 						miFontSize;
	private	float 						mfWR,mfHR;
	private	string						msformatTime;
	private string						msMoveformat;
	private	string						msLevelformat;
	private string						msScoreformat;
	public	int							_PlayerScore = 0;
	public  int							AllScore=0;
	private	int							miValue;
	public	static	PlayAreaMenu		instance;
	
	void Awake(){
	}

	void Start () 
	{
		instance			=	this;
		if(Screen.width>=2048)
			miFontSize		=	50;
		else if(Screen.width>1000)
			miFontSize		=	25;
		else if(Screen.width>500 && Screen.width<1000)
			miFontSize		=	20;
		else if(Screen.width<500)
			miFontSize		=	17;
		else
			miFontSize		=	15;

		
		// Scales each label's scene font size by screen width relative to 1024 pixels, so a
		// 2048-wide screen turns a size of 20 into 40.
		_moves.fontSize			=	(int)((Screen.width/1024f)*_moves.fontSize);
		_timer.fontSize			=	(int)((Screen.width/1024f)*_timer.fontSize);
		_level.fontSize			=	(int)((Screen.width/1024f)*_level.fontSize);
		_score.fontSize			=	(int)((Screen.width/1024f)*_score.fontSize);
		
		_moves.material.color	=	Color.black;
		_timer.material.color	=	Color.black;
		_level.material.color	=	Color.black;
		_score.material.color	=	Color.black;
	}
	
	public void onStart(){
		mfWR					=	_OS_GameManager.mfWidthRatio;
		mfHR					=	_OS_GameManager.mfHeightRatio;
		_GenerateBGSound.GetComponent<AudioSource>().clip = _PlayBGSound;
		_GenerateBGSound.GetComponent<AudioSource>().Play();
		
		// Takes the budget from Create only when _isLevelLoaded is false; otherwise the values set
		// by onLevelLoad stay.
		if(!_OS_Create._isLevelLoaded){
			miNo_of_Moves			=	_OS_Create._moves;	
			mfTimeDisplay			=	_OS_Create._time;
		}
		// F1 shows one decimal, so 12.74 seconds reads 12.7.
		msformatTime				=	string.Format("{0:F1}",mfTimeDisplay);
		_timer.text					=	msformatTime;
		miValue							= 	PlayerPrefs.GetInt("Soundinfo");
		SetMute(miValue);
	
		_PlayerScore	=	0;
		_score.text		=	"0000";
		PlayerPrefs.SetInt("PlayerScore",_PlayerScore);
	}

	void Update () 
	{
	// Once time reaches zero or below, the label stays at 0.0 instead of showing a negative value.
	if(_IsStartTimer&&!_IsPaused&&!_IsOnPopUp){
			if(mfTimeDisplay>0){
				mfTimeDisplay			-=	Time.deltaTime;
				msformatTime			=	string.Format("{0:F1}",mfTimeDisplay);
				_timer.text				=	msformatTime;
			}else if(mfTimeDisplay<=0.1f){
				msformatTime			=	string.Format("{0:F1}",0d);
				_timer.text				=	msformatTime;
			}
		}
		// D2 pads to two digits, so 7 moves shows as 07.
		msMoveformat				=				string.Format("{0:D2}",miNo_of_Moves);
		_moves.text					=				msMoveformat;
		msLevelformat				=				string.Format("{0:D2}",_OS_Create._loadLevel);
		_level.text					=				msLevelformat;
	}
	
	/// <summary>
	/// Restores the budgets and leaves the timer stopped until _IsStartTimer is set.
	/// CalculateMaxScore must run after the budgets are copied, because the maximum comes from the
	/// full budget. It also hides banner ads and switches off background full-screen ads.
	/// </summary>
	public void onLevelLoad(int miLevelNo){
		miNo_of_Moves				=	_OS_Create._moves;	
		mfTimeDisplay				=	_OS_Create._time;
		_IsPaused					=	false;
		_IsStartTimer				=	false;
		_disablePlayAreaBtns		=	false;
		_timer.text					=	string.Empty+mfTimeDisplay;
		initializeScore();
		CalculateMaxScore(miLevelNo);
	
		ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Hide_Banner_Ads,string.Empty,null);	
		ExternalInterfaceHandler.Instance.ExternalBackGroundAds = eEXTERNAL_BackGround_FullAds.Deactivate;

	}

	/// <summary>
	/// Retry hands control to GameManager's retry handler, stops the timer and re-enables the
	/// Create component on this object.
	/// </summary>
	void CrossPromotionRestart(){
		
			_OS_PopUpManager._EnableButton	=	false;
			_OS_GameManager.GUIText.SetActive(true);
			_OS_GameManager.onRetryBtnClick();
			_IsStartTimer 	= 	false;	
			_CrosPromotion = false;
			gameObject.GetComponent<Create>().enabled = true;
	}

	void OnGUI(){

		if(_CrosPromotion){
			return;	
		}
		
		// The button is always drawn, but a click is ignored while buttons are disabled or an
		// animation is showing.
		if(GUI.Button(new Rect(10*mfWR,0*mfHR,97*mfWR,59*mfHR),"",_retrystyle)&&!_disablePlayAreaBtns&&!_IsAnimatinShowing){
			CrossPromotionRestart();
		}
		
		GUI.DrawTexture(new Rect(110*mfWR,0*mfHR,_levelTex.width*mfWR,_levelTex.height*mfHR),_levelTex);
		GUI.DrawTexture(new Rect(250*mfWR,0*mfHR,_scoreTex.width*mfWR,_scoreTex.height*mfHR),_scoreTex);
		GUI.DrawTexture(new Rect(475*mfWR,0*mfHR,_timeTex.width*mfWR,_timeTex.height*mfHR),_timeTex);
		GUI.DrawTexture(new Rect(635*mfWR,0*mfHR,_moveTex.width*mfWR,_moveTex.height*mfHR),_moveTex);
		// Escape opens the menu even when buttons are disabled, unless an animation is showing. It
		// acts only when the popup manager allows the back button and the game is in Play. It then
		// requests a full-screen ad, calls GameManager's menu handler and switches to Pause, so a
		// second press while paused returns early.
		if((GUI.Button(new Rect(790*mfWR,0*mfHR,97*mfWR,58*mfHR),"",_menustyle)&&!_disablePlayAreaBtns)||(Input.GetKeyDown(KeyCode.Escape)&&!_IsAnimatinShowing)){
			Debug.Log("MenuBtn");
			if(_OS_PopUpManager._Backbutton){
				if(_OS_GameManager.instance.State == _eState.Play){
					Debug.Log("MenuBtn state Changed");
					ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Show_FullScreen_Ads,"2",null);	
					ExternalInterfaceHandler.Instance.ExternalBackGroundAds = eEXTERNAL_BackGround_FullAds.Activate;
					_OS_GameManager.onMenuBtnClick();
					_OS_GameManager.instance.State = _eState.Pause;
				}else if(_OS_GameManager.instance.State == _eState.Pause){
					Debug.Log("MenuBtn state  not Changed");
					return;
				}
			}
		}
	// Flips the saved Soundinfo between 0 and 1, the same key the main menu uses.
	if(GUI.Button(new Rect(890*mfWR,0*mfHR,60*mfWR,60*mfHR),"",_soundBtn)&&!_disablePlayAreaBtns){
			
			switch(miValue){
			case 0:
				
				PlayerPrefs.SetInt("Soundinfo",1);
				miValue = 1;
			
				SetMute(miValue);
				break;
			case 1:
				
				PlayerPrefs.SetInt("Soundinfo",0);
				miValue = 0;
				SetMute(miValue);
				break;
			}
		}
	}
	
	/// <summary>
	/// Subtracts only while the count is positive; with 1 move left and a cost of 2 it becomes -1
	/// and stays there.
	/// </summary>
	public void setMoveValue(int moveValue){
		if(miNo_of_Moves >0)
			miNo_of_Moves	-=	moveValue;
	}
	
	public void Pause(){
		_disablePlayAreaBtns = true;
		_IsPaused	=	true;
		_IsOnPopUp	=	true;
	}
	
	/// <summary>
	/// Same as Pause, but it also marks an animation, which blocks retry and Escape.
	/// ResumeAfterAnimation undoes it; Resume leaves _IsAnimatinShowing set.
	/// </summary>
	public void PauseOnAnimation(){
		_disablePlayAreaBtns = true;
		_IsPaused	=	true;
		_IsOnPopUp	=	true;
		_IsAnimatinShowing = true;
	}
	
	public void Resume(){
		_IsPaused	=	false;
		_IsOnPopUp	=	false;
		_disablePlayAreaBtns = false;
	}
	
	public void ResumeAfterAnimation(){
		_IsPaused			=	false;
		_IsOnPopUp	=	false;
		_disablePlayAreaBtns = false;
		_IsAnimatinShowing 	= 	false;
	}
	
	private	void CalculateMaxScore(int milevelNo){
		// Time is truncated to whole seconds: level 3 with 10 moves and 30 seconds gives 30 + 30 +
		// 150 = 210.
		miMaxLevelScore			= (milevelNo*10)+(miNo_of_Moves*3)+((int)mfTimeDisplay*5);
	}

	public void UpdateScore(int milevelNo){
		
		// Uses the same formula with what is left: level 3 with 5 moves and 12.7 seconds gives 30
		// + 15 + 60 = 105. It shows as 0105 and is saved under ScoreofLevel3, the keys the main
		// menu sums.
		_PlayerScore			= (milevelNo*10)+(miNo_of_Moves*3)+((int)mfTimeDisplay*5);
		msScoreformat			= string.Format("{0:D4}",_PlayerScore);
		_score.text				= msScoreformat;
		PlayerPrefs.SetInt("ScoreofLevel"+milevelNo,_PlayerScore);
		CalculateStars(milevelNo);
	}
	
	private void initializeScore(){
		_PlayerScore	=	0;
		_score.text		=	"0000";
		PlayerPrefs.SetInt("PlayerScore",_PlayerScore);
	}
	
	private void CalculateStars(int milevelNo){
		
		// 105 out of 210 is 50 percent, the lowest share that still earns one star; 85, 70 and 50
		// percent are the three-, two- and one-star thresholds.
		float mfPercentStars	=	_PlayerScore*100f/miMaxLevelScore;
		int 	miStars	=	0;

		if(mfPercentStars>=85){
			miStars	=	3;
			_OS_GameManager.showStars(miStars);
		}else if(mfPercentStars>=70){
			miStars	=	2;
			_OS_GameManager.showStars(miStars);
		}else if(mfPercentStars>=50){
			miStars	=	1;
			_OS_GameManager.showStars(miStars);
		}else{
			miStars	=	0;
			_OS_GameManager.showStars(miStars);
		}
		
		// Keeps the best star count for the level: an equal or higher result is written, and a
		// lower one leaves the saved value.
		if(PlayerPrefs.GetInt("StarsOnLevel"+milevelNo)<=miStars){
			PlayerPrefs.SetInt("StarsOnLevel"+milevelNo,miStars);
		}
	}
	
	/// <summary>
	/// Applies mute to the music, click, level and star sound sources held by the other managers. 1
	/// mutes and shows the pressed texture, 0 unmutes, and any other value changes nothing.
	/// </summary>
	private void SetMute(int miValue){
		switch(miValue){
		case 1:
			
			_soundBtn.normal.background = _soundBtnDown;
			_GenerateBGSound.GetComponent<AudioSource>().mute = true;
			_OS_GameManager._GenerateClickSound.GetComponent<AudioSource>().mute = true;
			_OS_Create.GenerateSource.GetComponent<AudioSource>().mute = true;	
			_OS_Create.GenerateCompletedSound.GetComponent<AudioSource>().mute = true;
			_OS_PopUpManager._GenerateStarSound.GetComponent<AudioSource>().mute = true;
			break;
		case 0:
	
			_GenerateBGSound.GetComponent<AudioSource>().mute = false;
			_OS_GameManager._GenerateClickSound.GetComponent<AudioSource>().mute = false;
			_OS_Create.GenerateSource.GetComponent<AudioSource>().mute = false;
			_OS_Create.GenerateCompletedSound.GetComponent<AudioSource>().mute = false;
			_OS_PopUpManager._GenerateStarSound.GetComponent<AudioSource>().mute = false;
			_soundBtn.normal.background = _soundBtnUp;
			break;
			
		}
	}
}
