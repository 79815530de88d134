/*
 * Runs the 21-card trick: Start clones the card prefabs, gives them ColorHandler's shuffled
 * sprites and deals them into CardHolder slots. After each deal the cards are split into three
 * columns of seven. A column click either regathers the deck with that column in the middle and
 * deals again, or on the third click reveals the middle card of the chosen column. Button
 * interactivity follows the two CardThrow animations, and Replay restores the deck for a new
 * round.
 */
using UnityEngine;
using UnityEngine.UI;

public class Deck : MonoBehaviour {

	public float ThrowSpeedFromDeck = 0.2f;
	public float ThrowSpeedToDeck = 0.3f;

	public GameObject[] CardDeck;
	public Transform[] CardHolder;
	public ColorHandler colorHandler;
	public Transform FinalCardPos;
	public Transform StartCardPos;
	public Transform ARowCenter;
	public Transform BRowCenter;
	public Transform CRowCenter;

	[SerializeField]
	private GameObject[] m_CardDeck = new GameObject[21];
	private GameObject[] m_DeckA = new GameObject[7];
	private GameObject[] m_DeckB = new GameObject[7];
	private GameObject[] m_DeckC = new GameObject[7];

	private TrickHandler m_trickHandler = new TrickHandler();

	public Button[] Buttons;
	public Text Instrust;
	private ButtonHandler m_ButtonHandler = new ButtonHandler();

	private CardThrow m_FromDeck = new CardThrow();
	private CardThrow m_ToDeck = new CardThrow();
	
	private GameObject m_FinalCard;
	private int m_NumOfClick = 0;

	void Start () {
		m_FromDeck.SetUp(AssignColumnDeck, ThrowSpeedFromDeck);
		m_ToDeck.SetUp(RearrangeCards, ThrowSpeedToDeck, StartCardPos, ARowCenter, BRowCenter, CRowCenter);

		if (CardDeck.Length == 21)
		{
			for (int i = 0; i < CardDeck.Length; i++)
			{
				m_CardDeck[i] = Instantiate(CardDeck[i]) as GameObject;
				m_CardDeck[i].name = "Card " + i;
			}

			for (int i = 0; i < CardDeck.Length; i++)
			{
				// Relies on ColorHandler.Awake having filled m_SpritesUsed before this Start runs.
				m_CardDeck[i].GetComponent<SpriteRenderer>().sprite = colorHandler.m_SpritesUsed[i];
			}
		}
		else
		{
			Debug.LogError("CardDeck is not 21 ");
		}

		RearrangeCards(CardHolder, m_CardDeck);
		m_ButtonHandler.Setup(Buttons, Instrust);

	}

	void Update()
	{
		if (m_FromDeck.IsOnProcess() || m_ToDeck.IsOnProcess())
		{
			m_ButtonHandler.CardShuffling(false);
		}
		else
		{
			m_ButtonHandler.CardShuffling(true);
		}
	}

	void RearrangeCards(Transform[] _cardHolder, GameObject[] _cardDeck)
	{
		// Stops any animation still running before the deck snaps back to the start point and is
		// dealt again.
		StopAllCoroutines();
		foreach(var card in _cardDeck)
		{
			card.transform.position = StartCardPos.position;
		}
		if (_cardDeck.Length == _cardHolder.Length)
		{
			StartCoroutine(m_FromDeck.ThrowCardsFromDeck(_cardDeck, _cardHolder));
		}
	}

	void AssignColumnDeck(GameObject[] _cardDeck)
	{
		for (int i = 0; i < _cardDeck.Length; i++)
		{
			int curNum = i + 1;
			// Deals round-robin across columns: cards 1, 4, 7 and so on go to A, cards 2, 5, 8 to
			// B, and cards 3, 6, 9 to C.
			switch (curNum % 3)
			{
				case 1:
					AssignRow(m_DeckA, _cardDeck[i], curNum);
					break;
				case 2:
					AssignRow(m_DeckB, _cardDeck[i], curNum);
					break;
				case 0:
					AssignRow(m_DeckC, _cardDeck[i], curNum);
					break;
			}
		}
	}

	void AssignRow(GameObject[] _columnDeck, GameObject _card, int _curCard)
	{
		// Gives the card's row within its column. For card 7: 7/3 = 2, and remainder 1 adds 1, so
		// row 3 at index 2. For card 9: 3 + 0, so row 3 at index 2.
		int row = (_curCard / 3) + ((_curCard % 3 == 0) ? 0 : 1);
		_columnDeck[row - 1] = _card;
	}

	public void ColumnInput(string _Column)
	{ 
		// Shuffle continuous 3 times 
		m_NumOfClick++;
		
		// The first two clicks regather and the third reveals. The chosen column is passed second
		// to ReFill so it lands at indices 7 to 13; an unknown string leaves the order unchanged
		// and gathers with colNum 0.
		if (m_NumOfClick < 3)
		{
			int colNum = 0;
			switch (_Column)
			{
				case "A":
					m_trickHandler.ReFill(m_DeckB, m_DeckA, m_DeckC, m_CardDeck);
					colNum = 0;
					break;
				case "B":
					m_trickHandler.ReFill(m_DeckA, m_DeckB, m_DeckC, m_CardDeck);
					colNum = 1;
					break;
				case "C":
					m_trickHandler.ReFill(m_DeckB, m_DeckC, m_DeckA, m_CardDeck);
					colNum = 2;
					break;
			}
			StartCoroutine(m_ToDeck.ThrowCardsToDeck(m_CardDeck, CardHolder, m_DeckA, m_DeckB, m_DeckC, colNum));
		}
		else
		{
			GameObject card;
			switch (_Column)
			{
				case "A":
					card = m_trickHandler.FinalCard(m_DeckA);
					break;
				case "B":
					card = m_trickHandler.FinalCard(m_DeckB);
					break;
				case "C":
					card = m_trickHandler.FinalCard(m_DeckC);
					break;
				default:
					card = m_trickHandler.FinalCard(m_DeckC);
					break;

			}
			// FinalCard
			m_FinalCard = Instantiate(card, FinalCardPos.position, Quaternion.identity) as GameObject;
			foreach (var c in m_CardDeck)
			{
				c.SetActive(false);
			}
			Debug.Log(card.name);
			
			m_ButtonHandler.TrickEnded();
		}
		
	}

	public void Replay()
	{
		m_NumOfClick = 0;

		m_ButtonHandler.TrickOngoing();
		Destroy(m_FinalCard);

		foreach (var card in m_CardDeck)
		{
			card.SetActive(true);
		}
		RearrangeCards(CardHolder, m_CardDeck);


	}
}
