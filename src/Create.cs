using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The puzzle. Builds the level's pieces and the lines between them, tangled, lets the player pick
/// a piece for SelectMove to drag, and sees the level solved once no two lines cross.
/// </summary>
public class Create : MonoBehaviour
{
	public GameManager _OS_GameManager;
	public SelectMove _OS_SelectMove;

	public GameObject _PiecePrefab;
	public GameObject _LinePrefab;
	public GameObject _SlotPrefab;
	public Material _FixedMaterial;

	public GameObject GenerateSource;
	public GameObject GenerateCompletedSound;

	public int _loadLevel;
	public int _moves;
	public float _time;
	public bool _isLevelLoaded;
	public bool _IsSlotPresent;
	public int _numberOfFixed;

	// The places stand around this circle; the start animation runs from its centre.
	public Vector3 _Centre = new Vector3(0, -1, 0);
	public float _Radius = 8;
	public float _AnimationTime = 1;

	private List<GameObject> mPieces = new List<GameObject>();
	private List<GameObject> mSlots = new List<GameObject>();
	private List<LineRenderer> mLines = new List<LineRenderer>();
	private List<int[]> mLineEnds = new List<int[]>();
	private Vector3[] mPlaces = new Vector3[0];
	// the place each piece stands on
	private int[] mPiecePlace = new int[0];
	private GameObject mPicked;
	private bool mbAnimating;
	private float mfAnimationTimer;

	/// <summary>
	/// Builds GameManager's _loadLevel: 4 more pieces every 5 levels, slots from level 11, a fixed
	/// piece from level 21. Piece i on place i solves it; the start is shuffled with the level as
	/// seed until two lines cross.
	/// </summary>
	public void onStart()
	{
		clearAll();
		_loadLevel = _OS_GameManager._loadLevel;
		int tCount = 4 + (_loadLevel - 1) / 5;
		_IsSlotPresent = _loadLevel >= 11;
		_numberOfFixed = _loadLevel >= 21 ? 1 : 0;
		_moves = 3 * tCount;
		_time = 10 * tCount;
		_isLevelLoaded = false;

		mPlaces = new Vector3[tCount];
		for(int i = 0; i < tCount; i++)
		{
			float tAngle = Mathf.PI / 2 + 2 * Mathf.PI * i / tCount;
			mPlaces[i] = _Centre + new Vector3(Mathf.Cos(tAngle), Mathf.Sin(tAngle), 0) * _Radius;
		}

		// the ring, then a line from piece 0 to every piece that isn't its neighbour
		for(int i = 0; i < tCount; i++)
		{
			mLineEnds.Add(new int[] { i, (i + 1) % tCount });
		}
		for(int i = 2; i < tCount - 1; i++)
		{
			mLineEnds.Add(new int[] { 0, i });
		}

		mPiecePlace = Shuffle(tCount);

		for(int i = 0; i < tCount; i++)
		{
			if(_IsSlotPresent)
			{
				mSlots.Add(Spawn(_SlotPrefab, "Slot" + i, mPlaces[i]));
			}
			GameObject tPiece = Spawn(_PiecePrefab, "Piece" + i, _Centre);
			if(i < _numberOfFixed)
			{
				tPiece.GetComponent<Renderer>().material = _FixedMaterial;
			}
			mPieces.Add(tPiece);
		}
		foreach(int[] tEnds in mLineEnds)
		{
			mLines.Add(Spawn(_LinePrefab, "Line" + tEnds[0] + "-" + tEnds[1], Vector3.zero).GetComponent<LineRenderer>());
		}
		UpdateLines();

		_OS_GameManager.onLevelLoaded();
		mfAnimationTimer = 0;
		mbAnimating = true;
	}

	GameObject Spawn(GameObject prefab, string name, Vector3 position)
	{
		GameObject tObject = Instantiate(prefab, position, Quaternion.identity) as GameObject;
		tObject.name = name;
		tObject.transform.parent = transform;
		return tObject;
	}

	/// <summary>
	/// The order of the places, the fixed pieces keeping their own.
	/// </summary>
	int[] Shuffle(int count)
	{
		System.Random tRandom = new System.Random(_loadLevel);
		int[] tOrder = new int[count];
		for(int i = 0; i < count; i++)
		{
			tOrder[i] = i;
		}
		Vector3[] tPositions = new Vector3[count];
		do
		{
			for(int i = count - 1; i > _numberOfFixed; i--)
			{
				int j = tRandom.Next(_numberOfFixed, i + 1);
				int tSwap = tOrder[i];
				tOrder[i] = tOrder[j];
				tOrder[j] = tSwap;
			}
			for(int i = 0; i < count; i++)
			{
				tPositions[i] = mPlaces[tOrder[i]];
			}
		}
		while(!HasCrossing(tPositions));
		return tOrder;
	}

	void Update()
	{
		if(mbAnimating)
		{
			mfAnimationTimer += Time.deltaTime;
			for(int i = 0; i < mPieces.Count; i++)
			{
				mPieces[i].transform.position = Vector3.Lerp(_Centre, mPlaces[mPiecePlace[i]], mfAnimationTimer / _AnimationTime);
			}
			if(mfAnimationTimer >= _AnimationTime)
			{
				mbAnimating = false;
				_isLevelLoaded = true;
				_OS_GameManager.onStartAnimationExiting();
			}
		}
		else if(_isLevelLoaded)
		{
			if(Input.GetMouseButtonDown(0) && _OS_SelectMove._isRayCasting)
			{
				Pick();
			}
			if(Input.GetMouseButtonUp(0) && mPicked != null)
			{
				Drop();
			}
		}
		UpdateLines();
	}

	void UpdateLines()
	{
		for(int i = 0; i < mLines.Count; i++)
		{
			mLines[i].SetPosition(0, mPieces[mLineEnds[i][0]].transform.position);
			mLines[i].SetPosition(1, mPieces[mLineEnds[i][1]].transform.position);
		}
	}

	void Pick()
	{
		RaycastHit tHit;
		if(!Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out tHit))
		{
			return;
		}
		int tPiece = mPieces.IndexOf(tHit.transform.gameObject);
		if(tPiece < _numberOfFixed)
		{
			// not a piece, or a fixed one
			return;
		}
		mPicked = mPieces[tPiece];
		_OS_SelectMove.selectedObject = mPicked;
		_OS_SelectMove.ObjeceSelected = true;
		GenerateSource.GetComponent<AudioSource>().Play();
	}

	/// <summary>
	/// On a slot level the piece sits in the nearest slot and the piece there takes its old one;
	/// a fixed piece's slot takes no other.
	/// </summary>
	void Drop()
	{
		int tPiece = mPieces.IndexOf(mPicked);
		mPicked = null;
		if(_IsSlotPresent)
		{
			int tNearest = 0;
			for(int i = 1; i < mPlaces.Length; i++)
			{
				if(Vector3.Distance(mPieces[tPiece].transform.position, mPlaces[i]) < Vector3.Distance(mPieces[tPiece].transform.position, mPlaces[tNearest]))
				{
					tNearest = i;
				}
			}
			if(tNearest < _numberOfFixed)
			{
				tNearest = mPiecePlace[tPiece];
			}
			int tOther = Array.IndexOf(mPiecePlace, tNearest);
			mPiecePlace[tOther] = mPiecePlace[tPiece];
			mPiecePlace[tPiece] = tNearest;
			mPieces[tOther].transform.position = mPlaces[mPiecePlace[tOther]];
			mPieces[tPiece].transform.position = mPlaces[tNearest];
		}

		Vector3[] tPositions = new Vector3[mPieces.Count];
		for(int i = 0; i < mPieces.Count; i++)
		{
			tPositions[i] = mPieces[i].transform.position;
		}
		if(!HasCrossing(tPositions))
		{
			GenerateCompletedSound.GetComponent<AudioSource>().Play();
			_OS_GameManager.UpdateScore();
			_OS_GameManager.onLevelCompleted();
		}
	}

	/// <summary>
	/// True when two lines that share no piece cross; lines that only touch don't.
	/// </summary>
	bool HasCrossing(Vector3[] positions)
	{
		for(int a = 0; a < mLineEnds.Count; a++)
		{
			for(int b = a + 1; b < mLineEnds.Count; b++)
			{
				int[] tA = mLineEnds[a], tB = mLineEnds[b];
				if(tA[0] == tB[0] || tA[0] == tB[1] || tA[1] == tB[0] || tA[1] == tB[1])
				{
					continue;
				}
				Vector3 p1 = positions[tA[0]], p2 = positions[tA[1]], p3 = positions[tB[0]], p4 = positions[tB[1]];
				if(Side(p3, p4, p1) * Side(p3, p4, p2) < 0 && Side(p1, p2, p3) * Side(p1, p2, p4) < 0)
				{
					return true;
				}
			}
		}
		return false;
	}

	static float Side(Vector3 a, Vector3 b, Vector3 c)
	{
		return (b.x - a.x) * (c.y - a.y) - (b.y - a.y) * (c.x - a.x);
	}

	/// <summary>
	/// Destroys the level's pieces, lines and slots.
	/// </summary>
	public void clearAll()
	{
		foreach(GameObject tPiece in mPieces)
		{
			Destroy(tPiece);
		}
		foreach(GameObject tSlot in mSlots)
		{
			Destroy(tSlot);
		}
		foreach(LineRenderer tLine in mLines)
		{
			Destroy(tLine.gameObject);
		}
		mPieces.Clear();
		mSlots.Clear();
		mLines.Clear();
		mLineEnds.Clear();
		mPicked = null;
		mbAnimating = false;
	}
}
