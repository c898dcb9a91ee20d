using UnityEngine;

/// <summary>
/// Shows a message on the ranking scene's dialog; the handler given is called when the dialog is
/// closed.
/// </summary>
public class DialogManager : MonoBehaviour {
	public static DialogManager Instance;
	public GameObject dialog;
	public UILabel label;
	System.Action onClose;

	// Use this for initialization
	void Start () {
		Instance = this;
		dialog.SetActive(false);
	}

	public void ShowSubmitDialog(string message, System.Action onClose) {
		label.text = message;
		this.onClose = onClose;
		dialog.SetActive(true);
	}

	void closeButton() {
		dialog.SetActive(false);
		if (onClose != null) {
			onClose();
		}
	}
}
