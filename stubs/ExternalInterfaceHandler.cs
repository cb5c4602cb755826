// Stand-in for the native SDK bridge (ads, scores, rating, microphone opt-out, quit). Not the SDK's
// code: it prints each request, keeps what it is set to, and answers MicStatus itself.
using System;
using UnityEngine;

public enum eEXTERNAL_REQ_TYPE
{
	InitExternalSDK,
	Initialize,
	Hide_Banner_Ads,
	Show_Banner_Bottom_Ads,
	Show_FullScreen_Ads,
	Show_Score,
	Send_Score,
	RateApplication,
	MicStatus,
	ApplicationQuit,
}

public enum eEXTERNAL_BackGround_FullAds { Activate, Deactivate }

public enum eEXTERNAL_Build_Type { Custom, FreeWithAlphonso }

public delegate void ExternalInterfaceCallBack(eEXTERNAL_REQ_TYPE requestType, string requestedID, string result);

public class ExternalInterfaceHandler
{
	static ExternalInterfaceHandler mInstance;

	public static ExternalInterfaceHandler Instance
	{
		get
		{
			if (mInstance == null) mInstance = new ExternalInterfaceHandler();
			return mInstance;
		}
	}

	public eEXTERNAL_BackGround_FullAds ExternalBackGroundAds;
	public eEXTERNAL_Build_Type BuildType = eEXTERNAL_Build_Type.FreeWithAlphonso;
	public bool IsMicOn;

	/// <summary>MicStatus "1"/"0" turns the microphone on/off, then calls back; ApplicationQuit
	/// quits.</summary>
	public void SendRequest(eEXTERNAL_REQ_TYPE type, string data, ExternalInterfaceCallBack callback)
	{
		Console.WriteLine("Request " + type + (string.IsNullOrEmpty(data) ? "" : " " + data));
		if (type == eEXTERNAL_REQ_TYPE.MicStatus)
		{
			IsMicOn = data == "1";
			if (callback != null) callback(type, data, data);
		}
		else if (type == eEXTERNAL_REQ_TYPE.ApplicationQuit)
		{
			Application.Quit();
		}
	}
}
