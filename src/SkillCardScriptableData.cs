using UnityEngine;
using Almevia;

/// <summary>
/// Sprites of the skill cards: one base sprite per card type, and per type the card faces by name
/// index. Both are indexed by the SkillCardType value.
/// </summary>
public class SkillCardScriptableData : ScriptableObject
{
	[System.Serializable]
	public class SkillCardSprites
	{
		public Sprite[] mCardSprites;
	}

	[SerializeField]
	private Sprite[] mSkillCardBaseSprites;
	[SerializeField]
	private SkillCardSprites[] mSkillCardSprites;

	/// <summary>
	/// Returns null when the type has no base sprite.
	/// </summary>
	public Sprite GetSkillCardBaseSprite(SkillCardType inType)
	{
		int index = (int)inType;
		if (mSkillCardBaseSprites == null || index < 0 || index >= mSkillCardBaseSprites.Length)
		{
			return null;
		}
		return mSkillCardBaseSprites[index];
	}

	/// <summary>
	/// Returns null when the type or the name index has no sprite.
	/// </summary>
	public Sprite GetSkillCardSprite(SkillCardType inType, int inNameIndex)
	{
		int index = (int)inType;
		if (mSkillCardSprites == null || index < 0 || index >= mSkillCardSprites.Length || mSkillCardSprites[index] == null)
		{
			return null;
		}
		Sprite[] sprites = mSkillCardSprites[index].mCardSprites;
		if (sprites == null || inNameIndex < 0 || inNameIndex >= sprites.Length)
		{
			return null;
		}
		return sprites[inNameIndex];
	}
}
