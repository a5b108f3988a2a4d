// Replaces 2D Toolkit's sprite, text mesh and button (a Unity store package): the sprite or text that an object
// shows, by name (no art is drawn), and a button that the host taps.
using UnityEngine;

public class tk2dSprite : MonoBehaviour {
	public string spriteName;

	public void SetSprite(string name) { spriteName = name; }
}

public class tk2dTextMesh : MonoBehaviour {
	public string text = "";
	///what the view shows: the text as last committed
	public string shownText = "";

	/// <summary>
	/// Commit only copies the text, where 2D Toolkit rebuilds the mesh.
	/// </summary>
	public void Commit() { shownText = text; }
}

public class tk2dButton : MonoBehaviour {
	public delegate void ButtonHandlerDelegate(tk2dButton source);
	public event ButtonHandlerDelegate ButtonUpEvent;
	public string buttonUpSprite;
	public string buttonDownSprite;
	public string buttonPressedSprite;

	///a finger taps the button: only while its object is active
	public void Tap() {
		if (!gameObject.activeInHierarchy) return;
		tk2dSprite sprite = GetComponent<tk2dSprite>();
		if (sprite != null && buttonDownSprite != null) sprite.SetSprite(buttonDownSprite);
		if (sprite != null && buttonUpSprite != null) sprite.SetSprite(buttonUpSprite);
		if (ButtonUpEvent != null) ButtonUpEvent(this);
	}
}
