using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Shrinks this camera's viewport so that the visible area keeps _RequiredRatio, centred, and
/// scales the inspector rect inside that area.
/// </summary>
public class AdjustCameraViewPort : MonoBehaviour {

	//set in inspector; Eg 4:3 besically x:y
	public Vector2 _RequiredRatio = new Vector2(4,3);
	
	//private vars
	Rect mOriginalViewRect = new Rect(0f, 0f, 1f, 1f);
	/// <summary>
	/// Width over height: 4:3 gives 1.333, and any value of 1 or more is treated as landscape.
	/// </summary>
	float mfRequiredRatio = 0.75f;
	int mCurScreenHeight = 768;
	int mCurScreenWidth = 1024;
	int mWindowedScreenHeight, mWindowedScreenWidth;
	//hold camera ref
	Camera mCamera;
	bool mbShowingEmptyScreen;
	bool isFullScreenMode; 


	public static AdjustCameraViewPort instance;

	// Use this for initialization
	void Start () {
		//set the instance
		instance = this;
		//get the camera 
		mCamera = GetComponent<Camera>();

		//get the ratio
		mfRequiredRatio = _RequiredRatio.x/_RequiredRatio.y;

		//get Orignal Cam rect
		mOriginalViewRect = mCamera.rect;

		//get the screen resolution
        mCurScreenHeight = Screen.height;
        mCurScreenWidth = Screen.width;

		StartCoroutine(Delay());
	}
	
    IEnumerator Delay()
    {
        // The first fit runs at the end of the first frame. After that, Update refits whenever the
        // screen size changes.
        yield return new WaitForEndOfFrame();
        ScreenResize();
    }

	
	// Update is called once per frame
	void Update () {

		// Entering fullscreen stores the window's size and switches to the display's native
		// resolution, and leaving it restores the window's size.
		if (!isFullScreenMode && Screen.fullScreen)
        {
          mWindowedScreenWidth = mCurScreenWidth;
          mWindowedScreenHeight = mCurScreenHeight;
          Screen.SetResolution(Screen.currentResolution.width, Screen.currentResolution.height, true);
          isFullScreenMode = true;
        }
		else
        if (!Screen.fullScreen && isFullScreenMode)
          {
            Screen.SetResolution(mWindowedScreenWidth, mWindowedScreenHeight, false);
            isFullScreenMode = false;
          }


		//resize since we have a chage 
		if( (mCurScreenWidth != Screen.width ) || ( mCurScreenHeight != Screen.height) )
		{
			//update them
			mCurScreenWidth = Screen.width;
			mCurScreenHeight = Screen.height;
			//send on Resize
			ScreenResize();
		}
	}

	void ScreenResize()
	{
		 if( mfRequiredRatio >= 1.0f )
		{
			//its landscape
			AdjustForLandscapeGame();
		}
		else
		{
			//its portrait
			AdjustForPortraitGame();
		}
	}

	//Set the adjustment values besically one is portrait
	void AdjustForPortraitGame()
	{
		//get the screen ratio
		bool tbPortraitMode = false;
		// checks for iPad Retina letter box issue
		if( Screen.width < Screen.height )
		{
			//we are in portrait
			tbPortraitMode = true;
		}

		//only definite other case that works for portrait
		float tfScreenRatio = (float)Screen.width/Screen.height;
		//check for case portrait - 3:4
		if( tfScreenRatio > mfRequiredRatio )
		{
			//its looks like landscape state
			tbPortraitMode = false;
		}

		//now adjust only if I am in portrait and the ratio is violated in a way
		if( tbPortraitMode )
		{
			//show empty screen(not showing black bars, the way I am resizing has more pixel entropy)
			//stretch the window
			float tfScreenHeight = Screen.width/mfRequiredRatio;
			//now this_ratio will work like Screen Ratio since its in order x/y
			float tfAdjustRatio = tfScreenHeight/Screen.height;
			//now since its /lets say 2 the width should be reduced by half
			float tfNewRectHeight = tfAdjustRatio * mOriginalViewRect.height;
			//resize the viewport
			mCamera.rect = new Rect(mOriginalViewRect.x, (1.0f - tfAdjustRatio)/2.0f + mOriginalViewRect.y * tfAdjustRatio, mOriginalViewRect.width, tfNewRectHeight);
		}
		//otherwise fit width and adjust height - showing black bars
		else
		{
			//Fit width and adjusting height - showing black bars
			float tfAdjustedHeight = Screen.height * mfRequiredRatio;

			// Full height with the width cut: 3:4 (0.75) on a 1024x768 screen gives 576/1024 =
			// 0.5625, so x = 0.219.
			float tfAdjustRatio = tfAdjustedHeight/Screen.width;

			float tfNewRectWidth = tfAdjustRatio * mOriginalViewRect.width;

			//set the adjusted height
			mCamera.rect = new Rect((1.0f - tfAdjustRatio) / 2.0f + mOriginalViewRect.x * tfAdjustRatio, mOriginalViewRect.y, tfNewRectWidth, mOriginalViewRect.height);
		}
	}

	/// <summary>
	/// If the screen is narrower than the ratio or held in portrait, the full width is kept and the
	/// height is cut to width/ratio. Otherwise the full height is kept and the width is cut. Either
	/// way the area is centred.
	/// </summary>
	void AdjustForLandscapeGame()
	{
		//get the screen ratio
		bool tbValid = false;
		// checks for iPad Retina letter box issue
		if( Screen.width < Screen.height )
		{
			//we are in portrait
			tbValid = true;
		}

		float tfScreenRatio = (float)Screen.width/Screen.height;
		//check for a screen narrower than the required ratio
		if( tfScreenRatio < mfRequiredRatio )
		{
			// 16:9 (1.778) on a 1024x768 screen gives a height of 576, an adjust ratio of 0.75, a
			// viewport height of 0.75 and y = 0.125.
			tbValid = true;
		}

		//now adjust only if the ratio is violated in a way
		if( tbValid )
		{
			//show empty screen(not showing black bars, the way I am resizing has more pixel entropy)
			//stretch the window
			float tfScreenHeight = Screen.width/mfRequiredRatio;
			//now this_ratio will work like Screen Ratio since its in order x/y
			float tfAdjustRatio = tfScreenHeight/Screen.height;
			//now since its /lets say 2 the width should be reduced by half
			float tfNewRectHeight = tfAdjustRatio * mOriginalViewRect.height;
			//resize the viewport
			mCamera.rect = new Rect(mOriginalViewRect.x, (1.0f - tfAdjustRatio)/2.0f + mOriginalViewRect.y * tfAdjustRatio, mOriginalViewRect.width, tfNewRectHeight);
		}
		//otherwise fit width and adjust height - showing black bars
		else
		{
			//Fit width and adjusting height - showing black bars
			float tfAdjustedHeight = Screen.height * mfRequiredRatio;

			// 4:3 on a 1920x1080 screen gives a width of 1440, an adjust ratio of 0.75 and x =
			// 0.125.
			float tfAdjustRatio = tfAdjustedHeight/Screen.width;

			float tfNewRectWidth = tfAdjustRatio * mOriginalViewRect.width;

			//set the adjusted height
			mCamera.rect = new Rect((1.0f - tfAdjustRatio) / 2.0f + mOriginalViewRect.x * tfAdjustRatio, mOriginalViewRect.y, tfNewRectWidth, mOriginalViewRect.height);
		}
	}
}
