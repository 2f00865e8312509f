using System;
using System.Collections.Generic;
using UnityEngine;
using Almevia;

/// <summary>
/// Asset holding every chef's portrait sprite (Resources "Chef_Sprites/All_Chef_Sprites").
/// </summary>
public class RYAllChefsSpriteScriptableObject : ScriptableObject
{
	[Serializable]
	public class ChefSprite
	{
		public ChefType mChef;
		public Sprite mSprite;
	}

	public List<ChefSprite> m_chefSprites = new List<ChefSprite>();

	/// <summary>
	/// The chef's sprite, or null when the asset has none for that chef.
	/// </summary>
	public Sprite GetSpriteForChef(ChefType chef)
	{
		ChefSprite entry = m_chefSprites.Find(c => c.mChef == chef);
		return entry != null ? entry.mSprite : null;
	}
}
