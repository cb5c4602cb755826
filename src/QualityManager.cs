/*
 * Fixes the frame rate and graphics quality when the component starts and keeps a static reference
 * to the running instance. Start picks a level by platform, then applies level 2, SetQuality(2)
 * and SetQuality(5) on every platform. The final values are therefore always those of index 5:
 * five pixel lights, full-resolution textures, forced anisotropic filtering and 4x antialiasing.
 */
using UnityEngine;

public class QualityManager : MonoBehaviour {
	public static QualityManager instance ;
	
	/// <summary>
	/// Each Awake overwrites the static reference, so the most recently woken instance wins.
	/// </summary>
	void Awake()
	{
		instance = this;
		instance.enabled = true;
	}

	void Start () {
		
		switch(Application.platform)
        {
            case RuntimePlatform.WindowsEditor:
		        Application.targetFrameRate = 60;
		        QualitySettings.SetQualityLevel(3,true);
        		SetQuality(3);
                break;
 
            case RuntimePlatform.Android:
		        Application.targetFrameRate = 60;
		        QualitySettings.SetQualityLevel(2,true);
        		SetQuality(2);
                break;
        }
		
		Application.targetFrameRate = 60;
		QualitySettings.SetQualityLevel(2,true);
		SetQuality(2);
		SetQuality(5);
	}
	
		  /// <summary>
		  /// Lazily creates a GameObject named QualityManager when no instance exists;
		  /// DontDestroyOnLoad keeps it across scene loads.
		  /// </summary>
		  public static QualityManager Instance
		  {
				get
				{
				  if(instance == null)
				  {
				  		Debug.Log("Created");
				 		GameObject go = new GameObject();
				  		instance = go.AddComponent<QualityManager>();
				  		go.name = "QualityManager";
				  		DontDestroyOnLoad(go);
				  }
				  return QualityManager.instance;
				}
		  }
		 
		
	/// <summary>
	/// Indices 0 and 1 give identical settings, and any index outside 0 to 5 changes nothing.
	/// masterTextureLimit 1 halves texture resolution, while 0 keeps it full.
	/// </summary>
	void SetQuality(int index)
	{
		if (index == 0){   
			QualitySettings.pixelLightCount = 1;
			QualitySettings.masterTextureLimit = 1;
			QualitySettings.anisotropicFiltering = AnisotropicFiltering.Disable;
			QualitySettings.antiAliasing = 0;
		}
		else if (index == 1){
			QualitySettings.pixelLightCount = 1;
			QualitySettings.masterTextureLimit = 1;
			QualitySettings.anisotropicFiltering = AnisotropicFiltering.Disable;
			QualitySettings.antiAliasing = 0;
		}
		else if (index == 2){
			QualitySettings.pixelLightCount = 2;
			QualitySettings.masterTextureLimit = 1;
			QualitySettings.anisotropicFiltering = AnisotropicFiltering.Enable;
			QualitySettings.antiAliasing = 2;
		}
		else if (index == 3){
			QualitySettings.pixelLightCount = 3;
			QualitySettings.masterTextureLimit = 0;
			QualitySettings.anisotropicFiltering = AnisotropicFiltering.Enable;
			QualitySettings.antiAliasing = 2;
		}
		else if (index == 4){
			QualitySettings.pixelLightCount = 4;
			QualitySettings.masterTextureLimit = 0;
			QualitySettings.anisotropicFiltering = AnisotropicFiltering.ForceEnable;
			QualitySettings.antiAliasing = 4;
		}
		else if (index == 5){
			QualitySettings.pixelLightCount = 5;
			QualitySettings.masterTextureLimit = 0;
			QualitySettings.anisotropicFiltering = AnisotropicFiltering.ForceEnable;
			QualitySettings.antiAliasing = 4;
		}
	}
}
