/*
 * Draws one indicator object per page of the CPageView on the same GameObject and tints the one
 * for the current page. Start finds that CPageView, and Initialize takes over its paging callback,
 * lays out the indicators in a row centred on _BasePosition, and marks page 1. After that, each
 * page change in CPageView calls OnPageSelected with a 1-based page number.
 */
using UnityEngine;

public class CPagingIndicator : MonoBehaviour {
	
	public GameObject _PageIndicatorPrefab;
	public Vector3 _BasePosition = new Vector3(0,0,0);
	public Vector3 _PositionDiff = new Vector3(1,0,0);
	
	// Set these colors to be used as the active or inactive colors
	public Color _ActiveColor = new Color(1,1,1,1);
	public Color _InActiveColor = new Color(1,1,1,0.5f);
	
	private int miNumPage = 1;
	private int miCurPage = 1;
	private GameObject[] _IndicatorArray;
	private CPageView _PageView;
	
	void Start ()
	{
		_PageView = GetComponent<CPageView>();
		
		if( _PageView != null )
		{
			Initialize();
		}
	}
	
	void Initialize()
	{
		_PageView._PagingCallBack = OnPageSelected;
		
		miNumPage = _PageView._NumPages;
		
		_IndicatorArray = new GameObject[miNumPage];
		
		Vector3 tInitialPosition = _BasePosition;
		
		if( miNumPage > 1 )
		{
			// This shifts the start back by half the row so the row is centred. For example, 3
			// pages with _PositionDiff (1,0,0) gives an offset of 1, so the indicators sit at
			// base-1, base and base+1.
			tInitialPosition -= ((miNumPage/2.0f - 0.5f) * _PositionDiff);
		}
        
		for (int i =0; i < miNumPage; ++i )
		{
			_IndicatorArray[i] = Instantiate(_PageIndicatorPrefab,_BasePosition,Quaternion.identity) as GameObject;
			_IndicatorArray[i].transform.parent = transform;
			_IndicatorArray[i].transform.localPosition = tInitialPosition;
			tInitialPosition += _PositionDiff;
		}
		
		// Activate the first one
		OnPageSelected(1);
	}

	void OnPageSelected(int pPageNumber)
	{
		// Change the materials on the gameobject
		miCurPage = pPageNumber - 1;

		for (int i =0; i < _IndicatorArray.Length; ++i)
		{
			_IndicatorArray[i].GetComponent<Renderer>().material.color = _InActiveColor;
		}

		// Ok make the current page active in color
		if( miCurPage >= 0 && miCurPage < _IndicatorArray.Length)
		{
			_IndicatorArray[miCurPage].GetComponent<Renderer>().material.color = _ActiveColor;
		}
	}
	
	public int GetCurrentPage()
	{
		return miCurPage;
	}
	
	void Update ()
	{
	}
}
