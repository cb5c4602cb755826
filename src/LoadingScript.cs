/*
 * Asks the external SDK to start, hides banner ads and turns off background full-screen ads while
 * loading. Three seconds later it loads scene 1 and turns those ads back on.
 */
using UnityEngine;

public class LoadingScript : MonoBehaviour
{ 
   
    /// <summary>
    /// Awake this instance.
    /// </summary>
	void Awake()
    {
		ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.InitExternalSDK,string.Empty,null);
		ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Hide_Banner_Ads,string.Empty,null);
		ExternalInterfaceHandler.Instance.ExternalBackGroundAds = eEXTERNAL_BackGround_FullAds.Deactivate;
    }



    /// <summary>
    /// Start this instance.
    /// </summary>
    void Start()
    {
		// Invoke finds the method by its name, so this string must match LoadGameScene.
		Invoke("LoadGameScene",3.0f);
	}

    /// <summary>
    /// Loads the game scene.
    /// </summary>
    void LoadGameScene()
    {
		Application.LoadLevel(1);
		ExternalInterfaceHandler.Instance.ExternalBackGroundAds = eEXTERNAL_BackGround_FullAds.Activate;
    }

	void crosspromotion()
	{
		CrossPromotionAppsHandler.Instance.GetPromotedApp(false,NextScene);
	}

	void NextScene()
	{
		Application.LoadLevel(1);
	}
}
