using System;
using System.Collections.Generic;
using UnityEngine;

public enum eScrollType{
	ScorllVertical,ScorllHorizontal
}	

public  enum eScrollState
{
	Scorll_UnSelected,Scorll_Selected,Scorll_Settled,
}

/// <summary>
/// Moves the main camera between pages numbered 1 to _NumPages, by drag or arrow keys, and eases it
/// onto the chosen page's position.
/// </summary>
public class CPageView:MonoBehaviour
{
	public PagingCallBack _PagingCallBack;//Delegate for assigning the callback function called when the page changes
	
	public Transform _CameraTransform;

	/// <summary>
	/// Only x and y are used, as the position of page 1; Init recomputes the width and sets the
	/// height to 0.
	/// </summary>
	public Rect _Bounds = new Rect(0,0,0,0);
	
	public eScrollType _ScrollType = eScrollType.ScorllVertical;


	//The scroll sensitivity; The higher the number the more sensitive the scrolling becomes
	public float _Sensitivity = 0.02f;
	
	//Scroll speed in Units per second
	public float _ScrollSpeed = 5.0f;
	
	//Distance to move forward per page
	public float _PageSize = 5.0f;

	//The number of pages to use
	public int _NumPages = 1;
	
	public Maskdata[]	_MaskData;
	public bool		_InvertContol;
	protected List<GameObject> _MaskArray = new List<GameObject>();

	protected eScrollState meState = eScrollState.Scorll_Settled;
	// Pages are indexed by numbers, We need to fix the camera at a position, so that the
	// edges align properly. So monitor the camera Page number
	protected int mCurPageNumber = 1;
	
	//Move all variables are placed here, to avoid a lot of memory allocation;
	protected float mfMinDiffPos = 0.05f;
	/// <summary>
	/// Set at Awake and restored by OnEnable. Each new press overwrites it with the camera position
	/// at that moment, so drag offsets are measured from where the drag began.
	/// </summary>
	protected Vector3 mvGameObjectInitialPosition; // Stores the initial position of the game object;    
	protected Vector3 mvClickBasePosition; // Stores the MousePosition wrt to GameObjectInitialPosition
	protected Vector3 mvClickMovePosition; // Holds the Mouse position during movement
	protected Vector3 mvTargetPosition; // Target Position to Move Towards in case a paging action is detected
	protected Vector3 tvPositionDiff = new Vector3(0,0,0); // Variable to hold the position difference during the paging update
	protected Vector3 tvClickMovePosition = new Vector3(0,0,0); // Variable to hold the mouse position wrt to click start point
	protected Vector3 tvClickBasePosition = new Vector3(0,0,0); // Variable to hold the mouse position wrt to click start point
	public Vector3 tvClickDisplacement = new Vector3(0,0,0); // Variable to hold the mouse displacement diffs
	protected bool mbMouseActive;
	public float tfDisplacementDiff;
	protected bool mbInputDisabled;
	public ScreenManager _ScreenMag;

	public delegate void PagingCallBack(int pPageNumber);
    
	void Awake()
	{
		// Needs a camera tagged MainCamera to exist at Awake.
		_CameraTransform = Camera.main.transform;
		
		// Hold the initial position of the camera
		mvGameObjectInitialPosition = _CameraTransform.position;
		
		Init();
	}

	private void OnEnable() {

		if( _CameraTransform != null )
		{
			mbMouseActive = false;
			// Selected rather than Settled, so moveTowardsTargetPosition runs and the camera
			// settles on page 1.
			meState = eScrollState.Scorll_Selected;
			mCurPageNumber = 1;
			_CameraTransform.position = mvGameObjectInitialPosition;

			if( _PagingCallBack != null )
			{
				// give the callback function 
				_PagingCallBack(mCurPageNumber);
			}
			
			SetPageTargetPosition();
		}

	}

	public void Init()
	{
		for(int i=0;i<_MaskData.Length;i++)
		{
			Maskdata tMaskData = _MaskData[i];
			GameObject tMask = Instantiate(tMaskData._MaskPrefab,tMaskData._MaskRelativePosition,tMaskData._MaskPrefab.transform.rotation)as GameObject;
			_MaskArray.Add (tMask);
		}
		
		// At least one page, so the bounds width (_NumPages-1)*_PageSize below is never negative;
		// 3 pages of 5 units give a width of 10.
		if( _NumPages < 1 )
		{
			_NumPages = 1;
		}

		mCurPageNumber = 1;

		// set the bounds
		_Bounds = new Rect(_Bounds.x, _Bounds.y, (_NumPages-1) * _PageSize, 0);
	}
	
	void Update()
	{
		if( _CameraTransform == null )
			return;

		string tScreenName = _ScreenMag.mcurGUIItemsManager.gameObject.name;
		// While one of these screens is current, paging stops entirely, including the easing
		// below. Screens are matched by a substring of the current screen object's name.
		if( tScreenName.Contains("GUIUnlockPerLevel") || (tScreenName.Contains("GuiAreusure")) || (tScreenName.Contains("GuiStore")))
		{
			// Don't do anything
			return;
		}


		// A key press on a frame takes precedence, and mouse input is not read on that frame.
		if( Input.GetKeyDown(KeyCode.RightArrow) )
		{
			PageNext();
		}
		else if( Input.GetKeyDown(KeyCode.LeftArrow) )
		{
			PagePrevious();
		}
		else
		{
			HandleMouseInput();
		}
		
		// Move Camera towards its target position, Target position is already
		// decided by the page number
		moveTowardsTargetPosition();
	}
	
	void HandleMouseInput()
	{
		// While mbInputDisabled is set, presses are ignored, but a release is still handled.
		if( Input.GetMouseButtonDown(0) && !mbInputDisabled )
		{
			if( !mbMouseActive )
			{
				mbMouseActive = true;
				tvClickDisplacement = Vector3.zero;
				tfDisplacementDiff = 0;
				// Set the start position
				tvClickBasePosition = Input.mousePosition;
				tvClickMovePosition = tvClickBasePosition;
				if( _ScrollType == eScrollType.ScorllVertical )
				{
					// The off-axis component is zeroed so that all displacement lies along the
					// scroll axis.
					tvClickBasePosition.x = 0;
				}
				else if( _ScrollType == eScrollType.ScorllHorizontal )
				{
					tvClickBasePosition.y = 0;
				}
				
				meState = eScrollState.Scorll_Selected;
				tvClickBasePosition.z = 0;
				// Save the Click Position
				mvGameObjectInitialPosition = _CameraTransform.position;
			}
		}
		else if( Input.GetMouseButtonUp(0) )
		{
			// If neither threshold is met, the page stays the same and meState stays Selected, so
			// the camera eases back to the current page.
			mbMouseActive = false;

			if (_ScrollType == eScrollType.ScorllHorizontal)
			{
				// Either test is enough: the last frame's step exceeds _Sensitivity times the
				// screen width (about 20 pixels on a 1024-wide screen at 0.02), or the whole drag
				// moved the camera more than 0.2 * _PageSize (50 pixels at 0.02 and 5).
				if (tfDisplacementDiff > _Sensitivity * Screen.width || _Sensitivity * tvClickDisplacement.x > 0.2f * _PageSize)
				{
					PageNext();
				}
				else if (tfDisplacementDiff < -1.0f * _Sensitivity * Screen.width || _Sensitivity * tvClickDisplacement.x < -0.2f * _PageSize)
				{
					PagePrevious();
				}
			}
			else if (_ScrollType == eScrollType.ScorllVertical)
			{
				if( tfDisplacementDiff > _Sensitivity*Screen.height || _Sensitivity*tvClickDisplacement.y > 0.2f*_PageSize)
				{
					PageNext();
				}
				else if(tfDisplacementDiff < -1.0f*_Sensitivity*Screen.height || _Sensitivity*tvClickDisplacement.y < -0.2f*_PageSize )
				{
					PagePrevious();
				}
			}
		}
		else if( Input.GetMouseButton(0) && mbMouseActive )
		{
			int tiReverseVal = 1;
			
			if( _InvertContol )
			{
				tiReverseVal = -1;
			}
			
			tvClickMovePosition = Input.mousePosition;
			
			// Lock the movement along any one axis
			if( _ScrollType == eScrollType.ScorllVertical )
			{
				tvClickMovePosition.x = 0;
			}
			else if( _ScrollType == eScrollType.ScorllHorizontal )
			{
				tvClickMovePosition.y = 0;
			}
			// z matches the base, so the displacement has no depth. The camera moves _Sensitivity
			// units per pixel, opposite to the finger unless _InvertContol is set: dragging 100
			// pixels right moves it 2 units left at 0.02.
			tvClickMovePosition.z = tvClickBasePosition.z;
			// Get the tvClickDisplacement vector
			Vector3 tDisplacement = tiReverseVal*(tvClickBasePosition - tvClickMovePosition);
			// Move the Camera wrt to the click position
			_CameraTransform.position = mvGameObjectInitialPosition + _Sensitivity*tDisplacement;
			
			if( _ScrollType == eScrollType.ScorllHorizontal )
			{
				// This is the per-frame step along the scroll axis, positive when the camera moves
				// right or up. The release code uses it to detect a flick.
				tfDisplacementDiff = tDisplacement.x - tvClickDisplacement.x;
			}
			else if (_ScrollType == eScrollType.ScorllVertical)
			{
				tfDisplacementDiff = tDisplacement.y - tvClickDisplacement.y;
			}


			tvClickDisplacement = tDisplacement;
		}
	}
	
	void moveTowardsTargetPosition()
	{
		// Easing waits until the finger is up, and it stops once the camera is within mfMinDiffPos
		// of the target.
		if( (meState != eScrollState.Scorll_Settled) && (!mbMouseActive) )
		{
			Vector3 tvCameraPosition = _CameraTransform.position;
			
			// Each frame covers deltaTime*_ScrollSpeed of the remaining x/y gap, so the motion
			// slows near the target: at 60 fps and speed 5, that is about 8% per frame. z is left
			// unchanged.
			tvPositionDiff.Set(mvTargetPosition.x - tvCameraPosition.x, mvTargetPosition.y - tvCameraPosition.y,0);
			if( tvPositionDiff.magnitude > mfMinDiffPos )
			{
				// move the target position
				_CameraTransform.Translate( tvPositionDiff*Time.deltaTime*_ScrollSpeed );
			}
			else
			{
				// we are here, ok move on
				meState = eScrollState.Scorll_Settled;
			}
		}
	}
	
	void PageNext()
	{
		// Increement the page number
		if( mCurPageNumber < _NumPages )
		{
			mCurPageNumber += 1;
		}
	
		// This runs even when the page number was already at its limit, so the camera eases back
		// after a short drag past the first or last page.
		if( _PagingCallBack != null )
		{
			// give the callback function 
			_PagingCallBack(mCurPageNumber);
		}
		
		SetPageTargetPosition();
	}
	
	void PagePrevious()
	{	
		// Decrement the page number
		if( mCurPageNumber > 1 )
		{
			mCurPageNumber -= 1;
		}
	
		if( _PagingCallBack != null )
		{
			// give the callback function 
			_PagingCallBack(mCurPageNumber);
		}
	
		SetPageTargetPosition();
	}

	void SetPageTargetPosition()
	{
		// Compute the target position
		if( _ScrollType == eScrollType.ScorllHorizontal )
		{
			// Page n lies (n-1) page sizes from the bounds origin: page 3 with a page size of 5 is
			// at _Bounds.x + 10.
			mvTargetPosition =  new Vector3(_Bounds.x + _PageSize * (mCurPageNumber - 1), _Bounds.y, mvGameObjectInitialPosition.z);
		}
		else if( _ScrollType == eScrollType.ScorllVertical )
		{
			mvTargetPosition =  new Vector3(_Bounds.x, _Bounds.y + _PageSize * (mCurPageNumber - 1), mvGameObjectInitialPosition.z);
		}
		
	
		meState = eScrollState.Scorll_Selected;
	}
	
	void OnDestroy(){
	}
}
