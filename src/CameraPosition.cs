using UnityEngine;

public class CameraPosition : MonoBehaviour 
{

	float mfHR;
	
	// Use this for initialization
	void Start()
	{
		//height ratio
	    mfHR  = Screen.height/710.0f;
		// Orthographic size is half the view height in world units. Tying it to the screen height,
		// 12 at 710 pixels and 24 at 1420, keeps the number of pixels per world unit constant.
		Camera.main.orthographicSize = 12 * mfHR;
	}

	// Update is called once per frame
	void Update()
	{
	}

    /// <summary>
    /// Sets the purchase status.
    /// </summary>
    /// <param name="status">Status.</param>
	public void setPurchaseStatus(string status)
	{
        Debug.Log(PlayerPrefs.GetString("PurchaseStatus"));
        PlayerPrefs.SetString("PurchaseStatus", status);
        Debug.Log(PlayerPrefs.GetString("PurchaseStatus"));
        
	}
}
