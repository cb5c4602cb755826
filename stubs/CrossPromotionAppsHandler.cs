// Stand-in for the cross-promotion service: there is no app to promote, so it calls back at once.
public class CrossPromotionAppsHandler
{
	static CrossPromotionAppsHandler mInstance;

	public static CrossPromotionAppsHandler Instance
	{
		get
		{
			if (mInstance == null) mInstance = new CrossPromotionAppsHandler();
			return mInstance;
		}
	}

	public void GetPromotedApp(bool show, CrossPromotionCallBack callback)
	{
		if (callback != null) callback();
	}
}
