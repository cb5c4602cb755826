/*
 * Lets the player drag an object with the pointer while raycasting is on, keeping it inside a
 * margin that depends on screen width. A drag starts when the mouse is held, selectedObject has
 * been set with ObjeceSelected true, and the object is not BGPlane; Update then highlights it and
 * notifies PlayAreaMenu. While dragging, the object follows the pointer or snaps back to its last
 * good position. Release restores the material and clears the selection; onStart copies screen
 * ratios and onLevelLoaded resets state.
 */
using UnityEngine;

// this class is responsible to select objects and move them with the pointer
public class SelectMove : MonoBehaviour
{
	private Ray ray;
	private RaycastHit hit;
	public  GameObject selectedObject;
	private Vector3 mV3LocalScale;
	
	public PlayAreaMenu _OS_PlayAreaMenu;
	public GameManager _OS_GameManager;
	
	public Material _selected;
	public Material _normal;
	public bool mbMove;
	public bool _isRayCasting;
	
	/// <summary>
	/// Last in-bounds position; because it is a Vector2, restoring it sets z to 0.
	/// </summary>
	private Vector2 mV2LatestPos;
	
	public bool ObjeceSelected;
	
	/// <summary>
	/// Screen ratios from GameManager; both stay 1 until onStart runs.
	/// </summary>
	private float mfWR = 1;
	private float mfHR = 1;
	
	void Awake () 
	{
	
	}
	
	void Start () 
	{
	
	}
	
	public void onStart()
	{
		mfWR = _OS_GameManager.mfWidthRatio;
		mfHR = _OS_GameManager.mfHeightRatio;
	}

	void Update ()
	{
		if(_isRayCasting)
		{
			// Drag start: records the position, applies the selected material, calls
			// setMoveValue(1) and starts the PlayAreaMenu timer.
			if(Input.GetMouseButton(0) && selectedObject != null && !mbMove && ObjeceSelected && selectedObject.name != "BGPlane")
			{
				mbMove = true;
				mV2LatestPos = selectedObject.transform.position;
				selectedObject.transform.GetComponent<Renderer>().material = _selected;
				_OS_PlayAreaMenu.setMoveValue(1);
				_OS_PlayAreaMenu._IsStartTimer = true;
			}
			if(mbMove && Input.GetMouseButtonUp(0) && selectedObject.name != "BGPlane")
			{
				selectedObject.transform.GetComponent<Renderer>().material = _normal;
				ObjeceSelected	=	false;
				selectedObject = null;
				mbMove = false;
			}
			// Widths of exactly 2000 or 1200 fall into the upper tier, and below 200 no branch
			// runs, so the object neither follows nor snaps back. Mouse y counts from the bottom,
			// so the low y bound is the bottom margin and Screen.height minus a value is the top
			// one.
			if(mbMove)
			{
					// The outer checks decide here: 35*mfWR left, 35 px right, 60*mfHR bottom and
					// 160 px top. With positive ratios, the inner 25 and 34 checks always pass
					// after them.
					if(Screen.width >= 2000)
					{
						if(Input.mousePosition.x > 35*mfWR)	
						{
							if(Input.mousePosition.x < Screen.width - 35)
							{
								if(Input.mousePosition.y > 60*mfHR)	
								{
									if(Input.mousePosition.y < Screen.height - 160)
									{
										if(Input.mousePosition.x > 25*mfWR)	
										{
											if(Input.mousePosition.x < Screen.width - 25)
											{
												if(Input.mousePosition.y > 34*mfHR)	
												{
													if(Input.mousePosition.y < Screen.height - 34)
													{
														LineTransform();
													}
												}
											}
										}
									}
									else
									{
										selectedObject.transform.position = mV2LatestPos;
									}
								}
								else
								{
									selectedObject.transform.position = mV2LatestPos;
								}
							}
							else
							{
								selectedObject.transform.position = mV2LatestPos;
							}
						}
						else
						{
							selectedObject.transform.position = mV2LatestPos;
						}
					}
					else if(Screen.width <= 2000 && Screen.width >=1200)
					{
						if(Input.mousePosition.x > 25*mfWR)	
						{
							if(Input.mousePosition.x < Screen.width - 25)
							{
								if(Input.mousePosition.y > 75*mfHR)	
								{
									if(Input.mousePosition.y < Screen.height - 110)
									{
										if(Input.mousePosition.x > 25*mfWR)	
										{
											if(Input.mousePosition.x < Screen.width - 25)
											{
												if(Input.mousePosition.y > 34*mfHR)	
												{
													if(Input.mousePosition.y < Screen.height - 34)
													{
														LineTransform();
													}
												}
											}
										}
									}
									else
									{
										selectedObject.transform.position = mV2LatestPos;
									}
								}
								else
								{
									selectedObject.transform.position = mV2LatestPos;
								}
							}
							else
							{
								selectedObject.transform.position = mV2LatestPos;
							}
						}
						else
						{
							selectedObject.transform.position = mV2LatestPos;
						}
					}
					else if(Screen.width <= 1200 && Screen.width >= 200)
					{
						if(Input.mousePosition.x > 25*mfWR)	
						{
							if(Input.mousePosition.x < Screen.width - 25)
							{
								if(Input.mousePosition.y > 25*mfHR)	
								{
									if(Input.mousePosition.y < Screen.height - 50)
									{
										if(Input.mousePosition.x > 25*mfWR)	
										{
											if(Input.mousePosition.x < Screen.width - 25)
											{
												if(Input.mousePosition.y > 34*mfHR)	
												{
													if(Input.mousePosition.y < Screen.height - 34)
													{
														LineTransform();
													}
												}
											}
										}
									}
									else
									{
										selectedObject.transform.position = mV2LatestPos;
									}
								}
								else
								{
									selectedObject.transform.position = mV2LatestPos;
								}
							}
							else
							{
								selectedObject.transform.position = mV2LatestPos;
							}
						}
						else
						{
							selectedObject.transform.position = mV2LatestPos;
						}
					}
			}
		}	
		// Ends the drag on release even after raycasting is switched off; this path does not
		// restore the normal material.
		if(mbMove && Input.GetMouseButtonUp(0) && selectedObject.name != "BGPlane")
		{
			mbMove = false;
			ObjeceSelected = false;
			selectedObject = null;
		}
	}
	
	
	/// <summary>
	/// Vector3.Lerp clamps t to 1, so each line jumps to its target and the second overrides the
	/// first. The object lands on the world point 10 units in front of the main camera under the
	/// pointer, and that point becomes the snap-back position.
	/// </summary>
	void LineTransform()
	{
		selectedObject.transform.position = Vector3.Lerp(selectedObject.transform.position,new Vector3(hit.point.x,hit.point.y,selectedObject.transform.position.z),2);
		selectedObject.transform.position = Vector3.Lerp(selectedObject.transform.position, Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x,Input.mousePosition.y,10)), 30);
		mV2LatestPos = selectedObject.transform.position;
	}
	
	/// <summary>
	/// Clears the drag and turns raycasting off; an object being dragged at that moment keeps its
	/// selected material.
	/// </summary>
	public void onLevelLoaded()
	{
		selectedObject = null;
		mbMove = false;
		_isRayCasting = false;
		ObjeceSelected = false;
	}
}
