/*
 * Drives the trick through Program as a player would, reading the screen state straight from the
 * holders, buttons and engine object list. Each test first calls Program.Open, which empties the
 * engine's scene and coroutine lists and loads the menu and then "Magic1", so earlier tests leave
 * no objects or routines behind. Settle then runs frames until the buttons take clicks again or
 * the trick has ended.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// One class: the engine stand-in holds static state, so these run one after another.
public class TrickTests
{
	static string[] Faces() => Program.Deck.CardHolder.Select(Program.Face).ToArray();

	static void Pick(string _face)
	{
		// Holder i sits in column i % 3, so holder 7 gives 1, clicking "B".
		Program.Click("ABC"[Array.IndexOf(Faces(), _face) % 3].ToString());
		Program.Settle();
	}

	[Fact]
	public void MenuLoadsTheTrickScene()
	{
		Program.Open();
		Assert.Contains(Program.Deck.gameObject, Engine.Objects);
		Assert.DoesNotContain(Engine.Objects, o => o.GetComponent<Menu>() != null);
	}

	[Fact]
	public void DealPutsTwentyOneDrawnFacesOnTheHolders()
	{
		Program.Open();
		Program.Settle();
		var faces = Faces();
		Assert.Equal(21, faces.Distinct().Count());
		Assert.Equal(Program.Deck.colorHandler.m_SpritesUsed.Select(s => s.name).OrderBy(n => n), faces.OrderBy(n => n));
		Assert.All(Program.Deck.Buttons.Take(3), b => Assert.True(b.interactable));
		Assert.False(Program.Deck.Buttons[3].gameObject.activeSelf);
	}

	[Fact]
	public void ColumnButtonsLockWhileCardsMove()
	{
		Program.Open();
		Program.Settle();
		Program.Click("B");
		// Only one frame: Settle would run on until the buttons unlock.
		Engine.Frame();
		Assert.All(Program.Deck.Buttons.Take(3), b => Assert.False(b.interactable));
	}

	[Fact]
	public void ThreePicksRevealEachCard()
	{
		// Opens anew for each of the 21 holder positions, so every starting place is tried.
		for (int i = 0; i < 21; i++)
		{
			Program.Open();
			Program.Settle();
			string face = Faces()[i];
			Pick(face);
			Pick(face);
			Pick(face);
			Assert.Equal(face, Program.Face(Program.Deck.FinalCardPos));
			Assert.All(Faces(), f => Assert.Equal("--", f));
			Assert.True(Program.Deck.Buttons[3].gameObject.activeSelf);
			Assert.All(Program.Deck.Buttons.Take(3), b => Assert.False(b.gameObject.activeSelf));
			Assert.False(Program.Deck.Instrust.gameObject.activeSelf);
		}
	}

	[Fact]
	public void ReplayDealsAgain()
	{
		Program.Open();
		Program.Settle();
		string face = Faces()[0];
		Pick(face);
		Pick(face);
		Pick(face);
		// Single fails the test unless exactly one active card is left.
		var revealed = Engine.Objects.Single(o => o.activeSelf && o.GetComponent<SpriteRenderer>() != null);
		Program.Click("R");
		// Checked before any frame runs, straight after Replay.
		Assert.NotEqual("--", Program.Face(Program.Deck.StartCardPos));
		Program.Settle();
		Assert.DoesNotContain(revealed, Engine.Objects);
		Assert.Equal(21, Faces().Distinct().Count(f => f != "--"));
		Assert.All(Program.Deck.Buttons.Take(3), b => Assert.True(b.gameObject.activeSelf && b.interactable));
	}

	[Fact]
	public void DeckWithoutTwentyOnePrefabsLogsAnError()
	{
		Program.Open();
		Program.Deck.CardDeck = Program.Deck.CardDeck.Skip(1).ToArray();
		var log = new StringWriter();
		// Debug.LogError writes to Console.Error, so capturing it catches the message.
		Console.SetError(log);
		try
		{
			// The first frame since loading runs the Deck's Awake and Start with only 20 prefabs.
			Engine.Frame();
		}
		catch (Exception)
		{
			// What follows the error may throw, as it would in the engine.
		}
		Console.SetError(new StreamWriter(Console.OpenStandardError()) { AutoFlush = true });
		Assert.Contains("CardDeck is not 21", log.ToString());
	}
}
