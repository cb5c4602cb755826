using UnityEngine;

public class GameManager : MonoBehaviour {
    public GameManager instance;
    public _eState State; //State of the game

    public float mfWidthRatio;
    public float mfHeightRatio;

    //Scripts used in the game
    public PlayAreaMenu _OS_PlayAreaMenu;
    public Create _OS_Create;
    public SelectMove _OS_SelectMove;
    public PopUpManager _OS_PopUpManager;
    public LevelMenuManager _OS_LevelMenuManager;

    public GameObject _GenerateClickSound;

    public GameObject GUIText;

    int miHighScore, miCurrentScore;

    public int _loadLevel = 0;

    int miValue;

    //Ad Settings
    int mI_TotalTimesPlayed;
    int mI_TotalTimesPlayedToRate = 5;

    /*
     * Enabling the play area script
     * Setting the initial state and the screen ratios
     */
    void Start () {
        instance = this;
        State = _eState.Play;
        // The layout is scaled against a 946 x 670 reference; a 1892-pixel-wide screen gives a
        // width ratio of 2.
        mfWidthRatio = Screen.width / 946f;
        mfHeightRatio = Screen.height / 670f;

        PlayAreaMenu.instance.GetComponent<PlayAreaMenu>().enabled = true;
        transform.localScale = new Vector3(transform.localScale.x * mfWidthRatio, transform.localScale.y * mfHeightRatio,transform.localScale.z);
    }
	
	void Update ()
    {
	}

    /*
     * Initiates all scripts
     */
    public void onStart()
    {
        _loadLevel = _OS_LevelMenuManager._levelTobeLoaded;
        _OS_Create.onStart();
        _OS_PlayAreaMenu.onStart();
        _OS_PopUpManager.onStart();
        _OS_SelectMove.onStart();
    }

    /*
     * Gets called "OnLevelWasLoaded"
     */
    public void onLevelLoaded()
    {
        _OS_SelectMove.onLevelLoaded();
        _OS_PlayAreaMenu.onLevelLoad(_loadLevel);
        _OS_PopUpManager.onLevelLoaded();
        onAnimationShowing();
    }

    /*
     * gets called whenever a level is completed
     * displays level completed in PopUpManager after checking
     */
    public void onLevelCompleted()
    {
        // _loadLevel is incremented once per completion, so a level number of 70 or below advances
        // by one and anything above 70 does nothing.
        if (_loadLevel <= 70)
        {
            _loadLevel += 1;

            //Keeping track of Levels Completed
            if (_loadLevel > PlayerPrefs.GetInt("levelsCompleted"))
            {
                PlayerPrefs.SetInt("levelsCompleted", _loadLevel);
            }

            if (_loadLevel <= 70)
            {
                _OS_PopUpManager._showLevelCompletedPopUp = true;
                _OS_Create.clearAll();

                /* 
                    * Counting the times played,
                    * the counter is reset once it reaches mI_TotalTimesPlayedToRate
                    */
                mI_TotalTimesPlayed++;
                // The counter wraps back to 0 every fifth completion; nothing shown here reads it
                // between resets.
                if (mI_TotalTimesPlayed >= mI_TotalTimesPlayedToRate)
                {
                    mI_TotalTimesPlayed = 0;
                }
            }
            else
            {
                //GameCompleted is shown after 70 levels
                _OS_PopUpManager._showGameCompletedPopUp = true;
            }
        }
    }

    //if the "Retry" button is clicked
    public void onRetryBtnClick()
    {
        PlayClickSound();
        _OS_Create.onStart();
    }

    //If the "Replay" button is clicked
    public void onReplayBtnClick()
    {
        // Stepping back one level first means the Retry path reloads the level that was just
        // completed, since _loadLevel was already advanced on completion.
        _loadLevel -= 1;
        onRetryBtnClick();
    }

    //If the "Menu" button is clicked
    public void onMenuBtnClick()
    {
        PlayClickSound();
        _OS_PopUpManager._showWantToQuitPopUp = true;
    }

    //Starts the next level
    public void onNextLevelBtnClick()
    {
        PlayClickSound();
        _OS_Create.onStart();

        _OS_PopUpManager._showLevelCompletedPopUp = false;
    }

    //activates when a popup is showing
    public void onPopUpShowing()
    {
        _OS_SelectMove._isRayCasting = false;
        _OS_PlayAreaMenu.Pause();
    }

    //Gets called whenever a popup is about to exit
    public void onPopUpExit()
    {
        // The click sound, raycasting and the play-area resume are all restored before the popup
        // values are reset.
        PlayClickSound();
        _OS_SelectMove._isRayCasting = true;
        _OS_PlayAreaMenu.Resume();
        _OS_PopUpManager._runCounter = false;
        _OS_PopUpManager.loadStartUpValues();
    }

    
    void delay()
    {
        State = _eState.Play;
    }

    //Gets called for the starting animation
    public void onAnimationShowing()
    {
        _OS_PlayAreaMenu.PauseOnAnimation();
        _OS_SelectMove._isRayCasting = false;
    }

    //Gets called whenever the start animation is exiting
    public void onStartAnimationExiting()
    {
        _OS_SelectMove._isRayCasting = true;
        _OS_PlayAreaMenu.ResumeAfterAnimation();

        // Only one how-to-play popup is chosen per exit, in this priority order.
        if (_OS_PopUpManager._OneTimeShow)
        {
            _OS_PopUpManager._showHowToPlayBasic = true;    //initial howToPlay popup
        }
        else if (_OS_Create._IsSlotPresent && _OS_PopUpManager._OneTimeShowSlot)
        {
            _OS_PopUpManager._showSlotHowtoPlayPopUp = true;    //second howToPlay popup
        }
        else if (_OS_Create._numberOfFixed >= 1)
        {
            _OS_PopUpManager._showFixedSlotHowtoPlayPopUp = true;   //third howToPlay popup
        }
    }

    public void onLvlCompletedPopUpExit()
    {
        _OS_SelectMove._isRayCasting = true;
        _OS_PlayAreaMenu.ResumeAfterAnimation();

        _OS_PopUpManager._runCounter = false;
        _OS_PopUpManager.loadStartUpValues();
    }

    public void onHowToPlayPopUpExit()
    {
        PlayClickSound();
        _OS_SelectMove._isRayCasting = true;
        _OS_PlayAreaMenu.ResumeAfterAnimation();
    }

    private void OnGUI()
    {
    }

    public void UpdateScore()
    {
        _OS_PlayAreaMenu.UpdateScore(_loadLevel);
    }

    public void WhileChangingScene()
    {
        _OS_Create.clearAll();
        _OS_PlayAreaMenu._GenerateBGSound.GetComponent<AudioSource>().Stop();
    }

    public void showStars(int count)
    {
        _OS_PopUpManager._showStars = true;
        _OS_PopUpManager._StarCount = count;
    }

    private void PlayClickSound()
    {
        _GenerateClickSound.GetComponent<AudioSource>().Play();
    }


    public void showAd()
    {
        miHighScore = 0;
        miCurrentScore = 0;
        int tiLevelsCompleted = PlayerPrefs.GetInt("levelsCompleted");
        // The loop stops before the levelsCompleted value, so it sums levels 1 to N-1; with
        // levelsCompleted at 4 it adds the scores of levels 1, 2 and 3.
        for (int i = 1; i < tiLevelsCompleted; i++)
        {
            miHighScore += PlayerPrefs.GetInt("ScoreofLevel" + i);
        }

        miCurrentScore = miHighScore;

        // An equal total also counts as a new high score, so an unchanged total still rewrites the
        // stored HighScore.
        if (miCurrentScore >= PlayerPrefs.GetInt("HighScore")) { PlayerPrefs.SetInt("HighScore", miCurrentScore); }

        Debug.Log("miCurrentScore" + miCurrentScore);

        // The score goes out first, then the full-screen ad and the rate request, in that order on
        // every call.
        ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Send_Score, "" + miCurrentScore, null);

        ExternalInterfaceHandler.Instance.ExternalBackGroundAds = eEXTERNAL_BackGround_FullAds.Activate;
        ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Show_FullScreen_Ads, "3", null);

        ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.RateApplication, string.Empty, null);
    }
}
