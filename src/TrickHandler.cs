/*
 * Rebuilds the 21-card deck from three 7-card columns and picks the middle card of a column as the
 * trick's answer.
 */
using UnityEngine;

public class TrickHandler  {
    
	public void ReFill(GameObject[] _a, GameObject[] _b, GameObject[] _c, GameObject[] _cardDeck)
	{
		for (int i = 0; i < _a.Length; i++)
		{
			_cardDeck[i] = _a[i];
		}
		for (int i = 0; i < _b.Length; i++)
		{
			_cardDeck[i + 7] = _b[i];
		}
		for (int i = 0; i < _c.Length; i++)
		{
			_cardDeck[i + 14] = _c[i];
		}
	}

	public GameObject FinalCard(GameObject[] _finalDeck)
	{
		// Index 3 is the middle of seven.
		var obj =  _finalDeck[3];
		obj.name = "Final Card";
		return obj;
	}
}
