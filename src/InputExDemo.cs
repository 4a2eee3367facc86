/*
 * Each frame shows the button log from InputEx, or the analog log when there is no button log; the
 * back button loads MainDemo.
 */
using UnityEngine.UI;
using UnityEngine;
using Reign;

public class InputExDemo : MonoBehaviour {
	// UI References
	public Button BackButton;
	public Text InputText;

	void Start()
	{
		BackButton.onClick.AddListener(backClicked);
	}

	void Update()
	{	
		string buttons = InputEx.LogButtons();
		string analogs = InputEx.LogAnalogs();

		if (buttons != null)
			InputText.text = buttons;
		else if (analogs != null)
			InputText.text = analogs;
	}

	void backClicked()
	{
		Application.LoadLevel("MainDemo");
	}
}
