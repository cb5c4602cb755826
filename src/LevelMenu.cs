/*
 * Draws a scrolling level-select grid with Unity's immediate-mode GUI, marking each numbered
 * button locked or unlocked against the "levelsCompleted" PlayerPrefs value and drawing stars from
 * "StarsOnLevel" plus the level number. Each frame Update calls SlideButtons, which turns vertical
 * drags and flicks inside the grid rectangle into a page index and a target offset, then steps the
 * drawn offset toward that target; OnGUI reads the drawn offset to place every button and star.
 * The arrow buttons in OnGUI change the same page index and target, so swipes and arrows stay in
 * step. Picking an unlocked level passes its number to the level menu manager and loads scene 2,
 * while the menu button or Escape loads scene 0.
 */
using UnityEngine;

public class LevelMenu : MonoBehaviour {
    public LevelMenuManager _OS_LevelMenuMangaer;
    public SceneHandler _OS_SceneHandler;
    public GUIStyle _menuStyle;
    public AudioClip _clickSound, _flipSound;
    public GameObject GenerateclickSound;

    /// <summary>
    /// Start gives this pair the same values as mfWidthRatio/mfHeightRatio (screen size over a 946
    /// x 710 reference), and OnGUI mixes both pairs; the defaults of 1 only matter before Start
    /// runs.
    /// </summary>
    float mfHR = 1f, mfWR = 1f;
    float mfWidthRatio, mfHeightRatio;
    /// <summary>
    /// Vertical pixel offset actually applied to the grid this frame; it follows the finger while
    /// dragging and otherwise moves toward mfShift.
    /// </summary>
    float mfCurrentButtonShift;
    float mfMouseDownTime;
    float mfMouseUpTime;
    float mfSlidingSpeed;
    /// <summary>
    /// Current page index, kept between 0 and miNumberOfPages by every swipe and arrow handler.
    /// </summary>
    int miDownButtonCount;

    /// <summary>
    /// _iLevelNumber is reset to 0 and counted up on every OnGUI pass, so afterwards it holds the
    /// last drawn or clicked button's number.
    /// </summary>
    public int _iLevelNumber = 1, _iUnlock;

    float mfMouseUpPositionY, mfMouseDownPositionY;
    bool mbIsMouseButtonDown;

    GUIStyle msUp, msDown;

    public Texture2D _tLock;
    public GUIStyle _sUp,_sDown,_sDisableUP,_sDisableDown,_sLock,_sUnlock;
    GUIStyle msButtonLabel;

    public Texture2D _tEnableUp, _tEnableDown, _tDisableUp, _tDisableDown, _tUnlock, _tCommingSoon, _tStar;

    /// <summary>
    /// Grid area in GUI coordinates (y measured from the top); mouse checks flip
    /// Input.mousePosition.y before testing against it.
    /// </summary>
    Rect mrectGroup;
    bool mbOneTime;

    float mfStarWid = 27f, mfStarHei = 25f;
    float mfStar1offset, mfStar2offset, mfStar3offset;
    float mfPosY;
    float mfPosX;
    float mfRectOffset;
    int miFontSize;
    float mfBtnSize = 60, mfLvlBtnWidth = 90, mfLvlBtnHeight = 120;
    float speed;
    /// <summary>
    /// Target offset for the current page: 500 height-scaled pixels per page, negative for later
    /// pages.
    /// </summary>
    float mfShift;
    float mfSpeed;
    float mfDistance;

    public float _fLeftX, _fLeftY, _fWidth, _fHeight;

    int miNumberOfPages;
    public int _iNumberOfPages;
    bool mbGlide;
    bool mbFirst=false;

    bool mbCrossPromotion;

    /// <summary>
    /// Requests the bottom banner ad as soon as the component awakes, before Start.
    /// </summary>
    void Awake()
    {
        ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Show_Banner_Bottom_Ads, string.Empty, null);
    }
	/// <summary>
	/// Example: on a 1892 x 1420 screen both ratios are 2, so the grid rectangle becomes 300, 220,
	/// 1280 x 1020.
	/// </summary>
	void Start () {
        mfWR = Screen.width / 946f;
        mfHR = Screen.height / 710f;

        transform.localScale = new Vector3(transform.localScale.x * mfWR, transform.localScale.y * mfHR, 0.001f);
        mfWidthRatio = Screen.width / 946f;
        mfHeightRatio = Screen.height / 710f;

        miDownButtonCount = 0;
        _iUnlock = 1;
        mrectGroup = new Rect(150 * mfWidthRatio, 110 * mfHeightRatio, 640 * mfWidthRatio, 510 * mfHeightRatio);

        mfRectOffset = 12.5f;
        mfCurrentButtonShift = 0f; 

        mfPosY = 125f;
        mfPosX = 130f;
        msUp = _sDisableUP;
        msDown = _sDown;
        mbFirst = false;

        // Branches are tried in order and the first match wins: 2048+ wide takes the first, 1280 x
        // 720 the second, 1024 x 768 the third. A width of exactly 500 or 1000 reaches the final
        // else, which leaves mfBtnSize at its field default of 60.
        if (Screen.width >= 2048)   //Sizes for different screen widths
        {
            Debug.Log("Ipad 4");
            miFontSize = 60;
            mfBtnSize = 80;
            mfLvlBtnWidth = 90;
            mfLvlBtnHeight = 120;
            mfStarWid = 27f;
            mfStarHei = 25f;
            mfStar1offset = 8;
            mfStar2offset = 34;
            mfStar3offset = 59;
        }
        else if (Screen.width > 1100 && Screen.height < 768)
        {
            miFontSize = 29;
            mfBtnSize = 80;
            mfLvlBtnWidth = 90;
            mfLvlBtnHeight = 120;
            mfStarWid = 27f;
            mfStarHei = 25f;
            mfStar1offset = 8;
            mfStar2offset = 34;
            mfStar3offset = 59;
        }
        else if (Screen.width > 1000)
        {
            miFontSize = 35;
            mfBtnSize = 60;
            mfLvlBtnWidth = 120;
            mfLvlBtnHeight = 120;
            mfStarWid = 27f;
            mfStarHei = 25f;
            mfStar1offset = 14.5f;
            mfStar2offset = 50.25f;
            mfStar3offset = 84;
        }

        else if (Screen.width > 500 && Screen.width < 1000)
        {
            miFontSize = 25;
            mfBtnSize = 80;
            mfLvlBtnWidth = 90;
            mfLvlBtnHeight = 120;
            mfStarWid = 30f;
            mfStarHei = 27f;
            mfStar1offset = 8;
            mfStar2offset = 34;
            mfStar3offset = 59;
        }
        else if (Screen.width < 500)
        {
            miFontSize = 25;
            mfBtnSize = 80;
            mfLvlBtnWidth = 90;
            mfLvlBtnHeight = 120;
            mfStarWid = 25f;
            mfStarHei = 23f;
            mfStar1offset = 8;
            mfStar2offset = 34;
            mfStar3offset = 59;
        }
        else
        {
            miFontSize = 25;
            mfLvlBtnWidth = 90;
            mfLvlBtnHeight = 120;
            mfStarWid = 27f;
            mfStarHei = 25f;
            mfStar1offset = 8;
            mfStar2offset = 34;
            mfStar3offset = 59;
        }

        // These GUIStyle objects are shared assets, so the font size and colours set here apply
        // wherever the styles are used.
        _sLock.fontSize = miFontSize;
        _sUnlock.fontSize = miFontSize;

        _sUnlock.normal.textColor = Color.black;
        _sLock.normal.textColor = Color.gray;

        mfShift = 0;
        // Three means four page positions, 0 to 3; at four 125-unit rows per 500-unit page they
        // cover the 14 level rows plus the coming-soon row.
        miNumberOfPages = 3;
        mbGlide = true;
	}

    public void onStart()
    {
        mbOneTime = true;

        // A missing or non-positive count is raised to 1, so level 1 is unlocked on a first run.
        if (PlayerPrefs.GetInt("levelsCompleted") <= 0)
        {
            PlayerPrefs.SetInt("levelsCompleted", 1);
        }

        // Soundinfo 1 mutes the click source and 0 unmutes and plays it; any other value leaves
        // the source as it is.
        if (PlayerPrefs.GetInt("Soundinfo") == 1)
        {
            GenerateclickSound.GetComponent<AudioSource>().mute = true;
        } else if(PlayerPrefs.GetInt("Soundinfo") == 0)
        {
            GenerateclickSound.GetComponent<AudioSource>().mute = false;
            GenerateclickSound.GetComponent<AudioSource>().Play();
        }
    }

    void Update()
    {
        SlideButtons();

        // mbOneTime is set by onStart and cleared by LoadMainScene, so Escape works only after
        // onStart and cannot request the main scene twice.
        if (Input.GetKeyDown(KeyCode.Escape) && mbOneTime)
        {
            LoadMainScene();
        }
    }

    void LoadMainScene()
    {
        mbOneTime = false;
        _OS_SceneHandler.LoadScene(0);

        // OnGUI returns early while this flag is true, so clearing it keeps the menu drawn.
        mbCrossPromotion = false;
    }

    /// <summary>
    /// Mouse y grows upward, so release minus press is positive for an upward drag, which advances
    /// to the next page by moving the grid up. Example with mfHeightRatio 1: releasing 160 px above
    /// the press passes the 150 px test, so the page rises by one and mfShift drops by 500; a 20 px
    /// flick released within 0.1 s also counts.
    /// </summary>
    void SlideButtons()
    {
        if (mrectGroup.Contains(new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y)))
        {
            if (Input.GetMouseButtonUp(0))
            {
                mfMouseUpTime = Time.time;
                mfMouseUpPositionY = Input.mousePosition.y;
                // This holds the seconds between press and release, not a speed: a smaller value
                // means a quicker flick.
                mfSlidingSpeed = mfMouseUpTime - mfMouseDownTime;
                mbIsMouseButtonDown = false;

                if (((mfMouseUpPositionY - mfMouseDownPositionY) >= 150 * mfHeightRatio) || (mfSlidingSpeed <= 0.1f * mfHeightRatio && (mfMouseUpPositionY - mfMouseDownPositionY) >= 5 * mfHeightRatio))
                {
                    // mbFirst becomes true on the first press inside the grid and stays true, so
                    // no forward page turn happens before any press has been recorded there.
                    if (mbFirst && miDownButtonCount < miNumberOfPages)
                    {
                        miDownButtonCount++;
                        mfShift += -500 * mfHeightRatio;
                        msUp = _sUp;
                        msDown = _sDown;
                    }
                    if (miDownButtonCount == miNumberOfPages)
                    {
                        msDown = _sDisableDown;
                    }
                }
                if (((mfMouseUpPositionY - mfMouseDownPositionY) <= -150 * mfHeightRatio) || (mfSlidingSpeed <= 0.1f * mfHeightRatio && (mfMouseUpPositionY - mfMouseDownPositionY) <= -5 * mfHeightRatio))
                {
                    if (miDownButtonCount > 0)
                    {
                        miDownButtonCount--;
                        mfShift += 500 * mfHeightRatio;
                        msUp = _sUp;
                        msDown = _sDown;
                    }
                    if (miDownButtonCount == 0)
                    {
                        msUp = _sDisableUP;
                    }
                }

                mbIsMouseButtonDown = false;
                // Overwriting the flick time here and clamping it below to 1 times the ratio makes
                // each glide step (20 + 7 / ratio) * ratio, i.e. 20 * ratio + 7 pixels; with ratio
                // 1 that is 27 px per frame.
                mfSlidingSpeed = 2 * mfHeightRatio;
            }

            if (Input.GetMouseButtonDown(0))
            {
                mfMouseDownTime = Time.time;
                mbIsMouseButtonDown = true;
                mfMouseDownPositionY = Input.mousePosition.y;

                mbFirst = true;
            }

            if (Input.GetMouseButton(0))
            {
                // At the first and last page the drag follows the pointer at half speed, giving a
                // resistance feel at the ends.
                if (miDownButtonCount == 0 || miDownButtonCount == miNumberOfPages)
                {
                    mfCurrentButtonShift = mfShift + (mfMouseDownPositionY - Input.mousePosition.y) / 2;
                }
                else
                {
                    // The drag offset is press y minus current y, so dragging up gives a negative
                    // offset, the same direction in which mfShift moves for later pages.
                    mfCurrentButtonShift = mfShift + (mfMouseDownPositionY - Input.mousePosition.y);
                }
            }
        }
        else
        {
            // Leaving the grid ends the drag as if released, so the grid resumes gliding to its
            // page.
            mbIsMouseButtonDown = false;
            mfSlidingSpeed = 2 * mfHeightRatio;
        }
        if (mbIsMouseButtonDown == false)
        {
            if (mfSlidingSpeed >= 1 * mfHeightRatio)
            {
                mfSlidingSpeed = 1 * mfHeightRatio;
            }
            if (mfCurrentButtonShift < mfShift)
            {
                mfCurrentButtonShift += (20 + 7 / mfSlidingSpeed) * mfHeightRatio;
            }
            if (mfCurrentButtonShift > mfShift)
            {
                mfCurrentButtonShift -= (20 + 7 / mfSlidingSpeed) * mfHeightRatio;
            }
        }
    }

    /// <summary>
    /// Drag handler based on the "Mouse Y" axis: on release it turns a page when the axis passes
    /// plus or minus 1 or the drag went more than 250 height-scaled pixels, stepping mfShift by 505
    /// unscaled pixels. Gliding uses Mathf.MoveTowards, which stops exactly at mfShift instead of
    /// stepping past it.
    /// </summary>
    public void MoveButtons()
    {
        if (mrectGroup.Contains(new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y)))
        {
            if (Input.GetMouseButtonUp(0))
            {
                speed = Input.GetAxis("Mouse Y");

                // mfSpeed only ever receives the magnitude of a negative axis value, so it is
                // never negative and keeps its old value after a positive reading.
                if (speed < 0)
                {
                    mfSpeed = speed * (-1);
                }

                mbGlide = true;

                // mfDistance is press y minus current y, so an upward drag beyond 250 scaled
                // pixels gives a value below -250 and advances the page.
                if (speed > 1f || mfDistance < -250 * mfHeightRatio)
                {
                    if (miDownButtonCount < miNumberOfPages)
                    {
                        miDownButtonCount++;
                        mfShift -= 505;
                        msUp = _sUp;
                        msDown = _sDown;
                    }
                    if (miDownButtonCount == miNumberOfPages)
                    {
                        msDown = _sDisableDown;
                    }
                }
                else if (speed < -1 || mfDistance > 250 * mfHeightRatio)
                {
                    if (miDownButtonCount > 0)
                    {
                        miDownButtonCount--;
                        mfShift += 505;
                        msUp = _sUp;
                        msDown = _sDown;
                    }
                    if (miDownButtonCount == 0)
                    {
                        msUp = _sDisableUP;
                    }
                }
            }

            if (Input.GetMouseButtonDown(0))
            {
                mfMouseDownPositionY = Input.mousePosition.y;
                mbGlide = false;
            }

            if (Input.GetMouseButton(0))
            {
                if (miDownButtonCount == 0 || miDownButtonCount == miNumberOfPages)
                {
                    mfCurrentButtonShift = mfShift + (mfMouseDownPositionY - Input.mousePosition.y) / 2;
                    mfDistance = mfMouseDownPositionY - Input.mousePosition.y;
                }
                else
                {
                    mfCurrentButtonShift = mfShift + (mfMouseDownPositionY - Input.mousePosition.y);
                    mfDistance = mfMouseDownPositionY - Input.mousePosition.y;
                }
            }
        }
        else if (Input.mousePosition.x <= _fLeftX * mfWidthRatio || Input.mousePosition.x >= (_fWidth + _fLeftX) * mfWidthRatio || Input.mousePosition.y <= Screen.height - _fLeftY * mfHeightRatio || Input.mousePosition.y >= Screen.height - (_fLeftY + _fHeight) * mfHeightRatio)
        {
            mbGlide = true;
        }
        if (mbGlide == true)
        {
            if (speed > 1 || speed < -1)
            {
                mfCurrentButtonShift = Mathf.MoveTowards(mfCurrentButtonShift, mfShift, mfSpeed * 9);
            }
            else
            {
                // With mfSpeed never negative, this step is 2.5 * 18 = 45 pixels per call.
                mfCurrentButtonShift = Mathf.MoveTowards(mfCurrentButtonShift, mfShift, (mfSpeed >= 0f ? 2.5f : -2.5f) * 18);
            }
        }
    }

    private void OnGUI()
    {
        if (mbCrossPromotion)
            return;

        if (GUI.Button(new Rect(20 * mfWR, 30 * mfHR, 120 * mfWR, 75 * mfHR), "", _menuStyle))
        {
            LoadMainScene();
        }

        // Up arrow at reference position 850, 125; it goes back one page exactly as a downward
        // swipe does and shows the disabled style on page 0.
        if (GUI.Button(new Rect(850 * mfWidthRatio, 125 * mfHeightRatio, mfBtnSize * mfWidthRatio, mfBtnSize * mfHeightRatio), "", msUp))
        {
            if (miDownButtonCount > 0)
            {
                miDownButtonCount--;
                mfShift += 500 * mfHeightRatio;
                msUp = _sUp;
                msDown = _sDown;
            }

            if (miDownButtonCount == 0)
            {
                msUp = _sDisableUP;
            }
        }

        // Down arrow at reference position 850, 560; it mirrors the up arrow and shows the
        // disabled style on the last page.
        if (GUI.Button(new Rect(850 * mfWidthRatio, 560 * mfHeightRatio, mfBtnSize * mfWidthRatio, mfBtnSize * mfHeightRatio), "", msDown))
        {
            if (miDownButtonCount < miNumberOfPages)
            {
                miDownButtonCount++;
                mfShift += -500 * mfHeightRatio;
                msDown = _sDown;
                msUp = _sUp;
            }

            if (miDownButtonCount == miNumberOfPages)
            {
                msDown = _sDisableDown;
            }
        }

        // Inside the group, rectangles are relative to mrectGroup and clipped to it, so rows
        // scrolled out of the area are not visible.
        GUI.BeginGroup(mrectGroup);
        {
            bool b_LevelSelected = false;
            _iLevelNumber = 0;
            // 14 rows of 5 make levels 1 to 70, numbered i * 5 + j + 1; for example row 2, column
            // 3 is level 14, drawn at y (2 * 125 + 12.5) * ratio plus the current shift. A
            // selection breaks both loops, so no further buttons are drawn that pass.
            for (int i = 0; i < 14 && !b_LevelSelected; i++)
            {
                for (int j = 0; j < 5; j++)
                {
                    _iLevelNumber += 1;

                    // Example: with levelsCompleted at 4, levels 1 to 4 use the unlocked style and
                    // 5 onward the locked one.
                    if (_iLevelNumber > PlayerPrefs.GetInt("levelsCompleted"))
                    {
                        msButtonLabel = _sLock;
                    }
                    else
                    {
                        msButtonLabel = _sUnlock;
                    }

                    if (GUI.Button(new Rect(j * mfPosX * mfWidthRatio, i * mfPosY * mfHeightRatio + mfRectOffset * mfHeightRatio + mfCurrentButtonShift, mfLvlBtnWidth * mfWidthRatio, mfLvlBtnHeight * mfHeightRatio), "" + _iLevelNumber, msButtonLabel))
                    {
                        if (_iLevelNumber <= PlayerPrefs.GetInt("levelsCompleted"))
                        {
                            PlayClickSound();
                            _OS_LevelMenuMangaer.UpdateLvlNumber(_iLevelNumber);
                            if (_iLevelNumber <= PlayerPrefs.GetInt("levelsCompleted") + 1)
                            {
                                _OS_SceneHandler.LoadScene(2);
                            }
                            b_LevelSelected = true;
                            break;
                        }
                        else
                        {
                            // A locked level still answers with the click sound but changes
                            // nothing.
                            PlayClickSound();
                        }
                    }

                    // Three stars draw all, two draw the first two and one draws the first; any
                    // other stored value, including a missing key, draws none. The middle star
                    // sits 11 units lower (92 against 81) than the outer ones.
                    int i_StarsOnLevel = PlayerPrefs.GetInt("StarsOnLevel" + _iLevelNumber);
                    if (i_StarsOnLevel == 3)
                    {
                        GUI.DrawTexture(new Rect((j * mfPosX + mfStar1offset) * mfWidthRatio, (i * mfPosY + 81) * mfHeightRatio + mfRectOffset * mfHeightRatio + mfCurrentButtonShift, mfStarWid * mfWidthRatio, mfStarHei * mfHeightRatio), _tStar);
                        GUI.DrawTexture(new Rect((j * mfPosX + mfStar2offset) * mfWidthRatio, (i * mfPosY + 92) * mfHeightRatio + mfRectOffset * mfHeightRatio + mfCurrentButtonShift, mfStarWid * mfWidthRatio, mfStarHei * mfHeightRatio), _tStar);
                        GUI.DrawTexture(new Rect((j * mfPosX + mfStar3offset) * mfWidthRatio, (i * mfPosY + 81) * mfHeightRatio + mfRectOffset * mfHeightRatio + mfCurrentButtonShift, mfStarWid * mfWidthRatio, mfStarHei * mfHeightRatio), _tStar);
                    }

                    if (i_StarsOnLevel == 2)
                    {
                        GUI.DrawTexture(new Rect((j * mfPosX + mfStar1offset) * mfWidthRatio, (i * mfPosY + 81) * mfHeightRatio + mfRectOffset * mfHeightRatio + mfCurrentButtonShift, mfStarWid * mfWidthRatio, mfStarHei * mfHeightRatio), _tStar);
                        GUI.DrawTexture(new Rect((j * mfPosX + mfStar2offset) * mfWidthRatio, (i * mfPosY + 92) * mfHeightRatio + mfRectOffset * mfHeightRatio + mfCurrentButtonShift, mfStarWid * mfWidthRatio, mfStarHei * mfHeightRatio), _tStar);
                    }
                    else if (i_StarsOnLevel == 1)
                    {
                        GUI.DrawTexture(new Rect((j * mfPosX + mfStar1offset) * mfWidthRatio, (i * mfPosY + 81) * mfHeightRatio + mfRectOffset * mfHeightRatio + mfCurrentButtonShift, mfStarWid * mfWidthRatio, mfStarHei * mfHeightRatio), _tStar);
                    }
                }
            }

            // Placed at row 14.5, just past the last level row, and skipped on a pass where a
            // level was picked.
            if (!b_LevelSelected)
            {
                //Comming Soon indicator
                GUI.DrawTexture(new Rect(120 * mfWR, 14.5f * mfPosY * mfHeightRatio + mfRectOffset * mfHeightRatio + mfCurrentButtonShift, _tCommingSoon.width * mfWR, _tCommingSoon.height * mfHR), _tCommingSoon);
            }
        }
        GUI.EndGroup();
    }

    void PlayClickSound()
    {
        GenerateclickSound.GetComponent<AudioSource>().Play();
    }
}
