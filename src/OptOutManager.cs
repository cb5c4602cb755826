using UnityEngine;

/// <summary>
/// Settings screen with sound and mic toggles. Each toggle is shown as a pair of objects, of which
/// only one is active at a time.
/// </summary>
public class OptOutManager : GUIItemsManager
{

	////reference for opt out on texture
	public GameObject _OptOutOn;

	////reference for opt out off tecture
	public GameObject _OptOutoff;

	public GameObject _SoundOn;
	public GameObject _SoundOff;
	private bool SettingsBack;


    /// <summary>
    /// Start this instance.
    /// </summary>
	void Start () 
	{
		Init();
		SoundStatus();
		SettingsBack=false;
		// The mic buttons follow ExternalInterfaceHandler.IsMicOn: they are refreshed at once,
		// then every 0.5 s, and again after each mic request returns.
		InvokeRepeating("SetMicButtonStatus",0.0f,0.5f);
	}	



	/// <summary>
	/// Sounds the status.
	/// </summary>
	void SoundStatus()
	{
		// A missing key reads as 0, which shows _SoundOn.
		if(PlayerPrefs.GetInt("Soundinfo")==1)
		{   _SoundOff.gameObject.SetActive(true);
			_SoundOn.gameObject.SetActive(false);
		}
		else
		{
			_SoundOff.gameObject.SetActive(false);
			_SoundOn.gameObject.SetActive(true);
		}		
	}


    /// <summary>
    /// Raises the on selected event.
    /// </summary>
    /// <param name="item">Item.</param>
	public override void OnSelectedEvent(GUIItem item)
	{	
		// Actions are chosen by the selected object's name, so renaming an item in the scene stops
		// its action without any error.
		if(item.name == "OptOutOn")
		{
			//enable Mic
			ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.MicStatus,"1",MicCallback);
		}
		else if(item.name == "OptOutOff")
		{
			//disable Mic
			ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.MicStatus,"0",MicCallback);
		}
		else if(item.name=="Cancel")
		{
			 _screenManager.LoadScreen(_screenManager.userdata);
		}
		else if(item.name=="SoundOn")
		{
			PlayerPrefs.SetInt("Soundinfo",1);
			MainMenu.miValue=1;
			MainMenu._Instance.SetMute(MainMenu.miValue);
			SoundStatus();
		}
		else if(item.name=="SoundOff")
		{
			// The click is played before SetMute(0) is applied.
			MainMenu._Instance.PlayClickSound();
			PlayerPrefs.SetInt("Soundinfo",0);
			MainMenu.miValue=0;
			MainMenu._Instance.SetMute(MainMenu.miValue);
			SoundStatus();
		}
		else if(item.name=="PrivacyPolicy")
		{
			Application.OpenURL("http://melvinor.com/privacy-policy/");
		}
		
	}



	// Update is called once per frame
	void Update () 
	{
		if(Input.GetKeyUp(KeyCode.Escape))
		{       
		}
	}


	/// <summary>
	/// Mics the callback.
	/// </summary>
	/// <param name="requestType">Request type.</param>
	/// <param name="requestedID">Requested I.</param>
	/// <param name="result">Result.</param>
	void MicCallback(eEXTERNAL_REQ_TYPE requestType,string requestedID,string result)
	{
		//check if enabled already
		SetMicButtonStatus();
	}


	/// <summary>
	/// Sets the mic button status.
	/// </summary>
	void SetMicButtonStatus()
	{
		// The shown pair is decided only by IsMicOn, never by which button was pressed.
		bool tbMicOn=ExternalInterfaceHandler.Instance.IsMicOn;
	    Debug.Log(tbMicOn);

		if(tbMicOn)
		{
			_OptOutoff.gameObject.SetActive(true);
			_OptOutOn.gameObject.SetActive(false);
		}
		else
		{
			_OptOutoff.gameObject.SetActive(false);
			_OptOutOn.gameObject.SetActive(true);
		}	

	}
 }
