/*
 * On Awake, fills m_ColorsUsed and m_SpritesUsed with 21 random entries drawn without repeats from
 * Colors and Sprites; Deck reads m_SpritesUsed in its Start.
 */
using UnityEngine;
using System.Collections.Generic;

public class ColorHandler : MonoBehaviour {

	public List<Color> Colors;
	public List<Color> m_ColorsUsed;
	public List<Sprite> Sprites;
	public List<Sprite> m_SpritesUsed;
	private List<Color> m_ColorsAvalible;
	private List<Sprite> m_SpritesAvalible;

	void Awake()
	{ 
		// These refer to the same lists as Colors and Sprites, so the draws below remove entries
		// from them.
		m_ColorsAvalible = Colors;
		m_SpritesAvalible = Sprites;
		ReorderColors();
		ReorderSprites();
	}

	void ReorderColors()
	{
		// Needs at least 21 source entries.
		for (int i = 0; i < 21; i++)
		{
			int n = Random.Range(0, m_ColorsAvalible.Count);
			m_ColorsUsed.Add(m_ColorsAvalible[n]);
			m_ColorsAvalible.RemoveAt(n);
		}
	}

	void ReorderSprites()
	{
		for (int i = 0; i < 21; i++)
		{
			int n = Random.Range(0, m_SpritesAvalible.Count);
			m_SpritesUsed.Add(m_SpritesAvalible[n]);
			m_SpritesAvalible.RemoveAt(n);
		}

	}
}
