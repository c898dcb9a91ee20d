// Stand-in for NGUI's widgets (UILabel, UISprite, UIGrid, UIInput) and its HUDText add-on: they keep
// what the scripts set and draw nothing. Only the members that src/ calls, plus UIInput.label.
using UnityEngine;

public class UILabel : MonoBehaviour {
	public string text = "";
}

public class UISprite : MonoBehaviour {
	public Color color = Color.white;
	public int height;
}

public class UIGrid : MonoBehaviour {
	public float cellHeight;
}

// Typing sets value, and the input's label shows it.
public class UIInput : MonoBehaviour {
	public UILabel label;
	string current = "";
	public string value {
		get { return current; }
		set { current = value; if (label != null) label.text = value; }
	}
}

// Keeps the last text added, where HUDText would float it up the screen.
public class HUDText : MonoBehaviour {
	public string text;
	public void Add(object obj, Color c, float stayDuration) { text = "" + obj; }
}
