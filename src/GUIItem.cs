using UnityEngine;

/// <summary>
/// A clickable item of a screen: a click hands it to the GUIItemsManager above it.
/// </summary>
public class GUIItem : MonoBehaviour
{
	void OnMouseUpAsButton()
	{
		for(Transform tParent = transform; tParent != null; tParent = tParent.parent)
		{
			GUIItemsManager tManager = tParent.GetComponent<GUIItemsManager>();
			if(tManager != null)
			{
				tManager.OnSelectedEvent(this);
				return;
			}
		}
	}
}
