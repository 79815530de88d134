// Plays the engine's part: builds in code the menu scene and the scene "Magic1" as the editor
// would hold them, runs the frames, prints what the screen would show and passes on the clicks.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
	/// <summary>The Deck of the loaded scene "Magic1".</summary>
	public static Deck Deck;

	public static void Main()
	{
		Open();
		for (string line = ""; line != null; line = Console.ReadLine())
		{
			Click(line.Trim().ToUpperInvariant());
			Settle();
			Console.WriteLine(Screen());
		}
	}

	/// <summary>Loads the menu scene and presses its button, which loads "Magic1".</summary>
	public static void Open()
	{
		Menu menu = null;
		Engine.Scenes["Menu"] = () => menu = new GameObject("Menu").AddComponent<Menu>();
		Engine.Scenes["Magic1"] = BuildMagic1;
		SceneManager.LoadScene("Menu");
		Engine.Frame();
		menu.Test();
	}

	static void BuildMagic1()
	{
		var colorHandler = new GameObject("ColorHandler").AddComponent<ColorHandler>();
		colorHandler.Sprites = (from suit in "CDHS" from rank in "A 2 3 4 5 6 7 8 9 10 J Q K".Split(' ')
								select new Sprite { name = rank + suit }).ToList();
		colorHandler.Colors = colorHandler.Sprites.Select((s, i) => new Color(i / 52f, 1 - i / 52f, 0.5f)).ToList();
		colorHandler.m_SpritesUsed = new List<Sprite>();
		colorHandler.m_ColorsUsed = new List<Color>();

		// The card prefab is an asset, not an object of the scene.
		var prefab = new GameObject("Card");
		prefab.AddComponent<SpriteRenderer>();
		Engine.Objects.Remove(prefab);

		Deck = new GameObject("Deck").AddComponent<Deck>();
		Deck.colorHandler = colorHandler;
		Deck.CardDeck = Enumerable.Repeat(prefab, 21).ToArray();
		Deck.CardHolder = Enumerable.Range(0, 21).Select(i => Place("Holder " + i, i % 3 * 2 - 2, 6 - i / 3 * 2)).ToArray();
		Deck.StartCardPos = Place("Start", 8, -6);
		Deck.FinalCardPos = Place("Final", 8, 0);
		Deck.ARowCenter = Place("A", -2, 0);
		Deck.BRowCenter = Place("B", 0, 0);
		Deck.CRowCenter = Place("C", 2, 0);
		Deck.Buttons = new[] { "A", "B", "C", "Restart" }.Select(n => new GameObject(n).AddComponent<Button>()).ToArray();
		Deck.Instrust = new GameObject("Instructions").AddComponent<Text>();
	}

	static Transform Place(string _name, float _x, float _y)
	{
		var place = new GameObject(_name).transform;
		place.position = new Vector3(_x, _y, 0);
		return place;
	}

	/// <summary>Runs frames until the column buttons take clicks again or the trick has ended.</summary>
	public static void Settle()
	{
		do
		{
			Engine.Frame();
		}
		while (!Deck.Buttons[0].interactable && !Deck.Buttons[3].gameObject.activeSelf);
	}

	/// <summary>A, B or C clicks that column's button, R the restart button; a click reaches only an active, interactable button.</summary>
	public static void Click(string _key)
	{
		int i = "ABCR".IndexOf(_key);
		if (_key.Length != 1 || i < 0 || !Deck.Buttons[i].gameObject.activeSelf || !Deck.Buttons[i].interactable)
		{
			return;
		}
		if (i == 3)
		{
			Deck.Replay();
		}
		else
		{
			Deck.ColumnInput(_key);
		}
	}

	/// <summary>The face of the active card at a place, or "--".</summary>
	public static string Face(Transform _place)
	{
		var card = Engine.Objects.FirstOrDefault(o => o.activeSelf && o.GetComponent<SpriteRenderer>() != null && o.transform.position == _place.position);
		return card?.GetComponent<SpriteRenderer>().sprite.name ?? "--";
	}

	static string Screen()
	{
		if (!Deck.Instrust.gameObject.activeSelf)
		{
			return $"Your card is {Face(Deck.FinalCardPos)}. Type R to deal again.";
		}
		var rows = Enumerable.Range(0, 7).Select(r => string.Concat(Enumerable.Range(0, 3).Select(c => Face(Deck.CardHolder[r * 3 + c]).PadRight(5))));
		return " A    B    C\n" + string.Join("\n", rows) + "\nThink of one card and type the column that holds it: A, B or C.";
	}
}
