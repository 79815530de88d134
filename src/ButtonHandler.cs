/*
 * Switches the trick's UI between two states: column buttons and instruction text while the trick
 * runs, the restart button only after it ends. CardShuffling only toggles whether the column
 * buttons respond.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonHandler
{
	public Button b1, b2, b3;
	public Button restart;
	public Text Instrust;
	public void Setup(Button[] _buttons, Text _instrust)
	{
		// _buttons needs at least four entries, in order: three column buttons, then restart.
		b1 = _buttons[0];
		b2 = _buttons[1];
		b3 = _buttons[2];
		restart = _buttons[3];
		Instrust = _instrust;
		TrickOngoing();
	}

	public void CardShuffling(bool _value)
	{
		b1.interactable = _value;
		b2.interactable = _value;
		b3.interactable = _value;
	}

	public void TrickOngoing()
	{
		b1.gameObject.SetActive(true);
		b2.gameObject.SetActive(true);
		b3.gameObject.SetActive(true);
		restart.gameObject.SetActive(false);
		Instrust.gameObject.SetActive(true);
	}

	public void TrickEnded()
	{
		b1.gameObject.SetActive(false);
		b2.gameObject.SetActive(false);
		b3.gameObject.SetActive(false);
		restart.gameObject.SetActive(true);
		Instrust.gameObject.SetActive(false);
	}
}
