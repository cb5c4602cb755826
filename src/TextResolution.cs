using UnityEngine;

public class TextResolution : MonoBehaviour {

    /// <summary>
    /// Start this instance.
    /// </summary>
    void Start () {
        // Scales the inspector font size against a 1024-pixel-wide reference: 20 becomes 15 at a
        // width of 768, and the cast truncates.
        GetComponent<GUIText>().fontSize = (int)(Screen.width  / 1024.0f * GetComponent<GUIText>().fontSize);
    }

}
