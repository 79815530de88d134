/*
 * Animates cards between a deck point and target points as Unity coroutines, then returns control
 * through a delegate once the motion ends. ThrowCardsFromDeck deals cards one at a time into
 * holder slots and then calls the AssignColumn delegate. ThrowCardsToDeck gathers three rows onto
 * their centers, merges them, returns the pile to the start point and then calls the ArrangeCards
 * delegate. Each instance needs the SetUp overload that matches the method it runs, and
 * m_OnProcess stays true while an animation is in flight so callers can poll IsOnProcess.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class CardThrow {

	private AssignColumn m_AssignColumn;
	private ArrangeCards m_ArrangeCards;
	private float m_speed = 0.3f;
	private bool m_OnProcess = false;
	private Transform m_StartCardPos, m_ARowCenter, m_BRowCenter, m_CRowCenter;

	public delegate void ArrangeCards(Transform[] _Holder, GameObject[] _Deck);
	public delegate void AssignColumn(GameObject[] _cards);

	/// <summary>
	/// Sets only the AssignColumn callback, so an instance set up this way can run
	/// ThrowCardsFromDeck but has no row centers for ThrowCardsToDeck.
	/// </summary>
	public void SetUp(AssignColumn _AC, float _speed)
	{
		m_AssignColumn = new AssignColumn(_AC);
		this.m_speed = _speed;
	}

	public void SetUp(ArrangeCards _AC, float _speed, 
					  Transform _startPos, 
					  Transform _ARowCenter, 
					  Transform _BRowCenter,
					  Transform _CRowCenter)
	{
		m_ArrangeCards = new ArrangeCards(_AC);
		this.m_speed = _speed;

		m_StartCardPos = _startPos;
		m_ARowCenter = _ARowCenter;
		m_BRowCenter = _BRowCenter;
		m_CRowCenter = _CRowCenter;
	}

	public bool IsOnProcess()
	{
		return m_OnProcess;
	}

	// Card Shuffling before the magic
	public IEnumerator ThrowCardsFromDeck(GameObject[] _cards, Transform[] _holder)
	{
		m_OnProcess = true;
		for (int i = 0; i < _cards.Length; i++)
		{
			// Each frame moves the card a fixed fraction m_speed of the remaining distance, for
			// example 0.2 covers 20% per frame; the loop ends because Unity's Vector3 comparison
			// treats nearly equal points as equal.
			while (_cards[i].transform.position != _holder[i].position)
			{
				_cards[i].transform.position = Vector3.Lerp(_cards[i].transform.position, _holder[i].position, m_speed);
				yield return new WaitForEndOfFrame();
			}
		}
		for (int i = 0; i < _cards.Length; i++)
		{
			_cards[i].transform.position = _holder[i].position;
		}
		m_OnProcess = false;
		m_AssignColumn(_cards);
	}

	// Collecting cards into ARow, BRow, and CRow for shuffling
	public IEnumerator ThrowCardsToDeck(GameObject[] _cards, Transform[] _holder, GameObject[] _ARow, GameObject[] _BRow, GameObject[] _CRow, int _rowNum)
	{
		m_OnProcess = true; 
		// Rows are gathered one after another, A then B then C; every card in the row moves each
		// frame until the row's last card reaches its center.
		while (_ARow[_ARow.Length - 1].transform.position != m_ARowCenter.position)
		{
			for (int i = 0; i < _ARow.Length; i++)
			{
				_ARow[i].transform.position = Vector3.Lerp(_ARow[i].transform.position, m_ARowCenter.position, m_speed);
			}
			yield return new WaitForEndOfFrame();
		}

		while (_BRow[_BRow.Length - 1].transform.position != m_BRowCenter.position)
		{
			for (int i = 0; i < _BRow.Length; i++)
			{
				_BRow[i].transform.position = Vector3.Lerp(_BRow[i].transform.position, m_BRowCenter.position, m_speed);
			}
			yield return new WaitForEndOfFrame();
		}

		while (_CRow[_CRow.Length - 1].transform.position != m_CRowCenter.position)
		{
			for (int i = 0; i < _CRow.Length; i++)
			{
				_CRow[i].transform.position = Vector3.Lerp(_CRow[i].transform.position, m_CRowCenter.position, m_speed);
			}
			yield return new WaitForEndOfFrame();
		}

		Transform[] allCenter = { m_ARowCenter, m_BRowCenter, m_CRowCenter };
		
		// When cards are collected together for one last time and the one with the desired color will place at top, others will be placed at bottom
		while (_cards[_rowNum == 0 ? (_cards.Length - 1) : 0].transform.position != allCenter[_rowNum].position)
		{
			for (int i = 0; i < _cards.Length; i++)
			{
				_cards[i].transform.position = Vector3.Lerp(_cards[i].transform.position, allCenter[_rowNum].position, m_speed);
			}
			yield return new WaitForEndOfFrame();
		}

		// Deck now is ready to return to its start position
		while (_cards[_cards.Length - 1].transform.position != m_StartCardPos.position)
		{
			for (int i = 0; i < _cards.Length; i++)
			{
				_cards[i].transform.position = Vector3.Lerp(_cards[i].transform.position, m_StartCardPos.position, m_speed);
			}
			yield return new WaitForEndOfFrame();
		}

		// Tweaking the position to avoid unfixed position of deck
		for (int i = 0; i < _cards.Length; i++)
		{
			_cards[i].transform.position = m_StartCardPos.position;
		}
		m_OnProcess = false;
		m_ArrangeCards(_holder, _cards);

	}	
}
