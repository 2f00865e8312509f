/*
 * Lazily created singleton that loads sprites from Resources by id and caches them keyed by int,
 * so each id is loaded once until it is unloaded.
 */
using System.Collections.Generic;
using UnityEngine;

public class RYSpriteUtility : MonoBehaviour
{
    private static RYSpriteUtility m_GlobalRef;
    /// <summary>
    /// Values are the int ids callers pass, and each member's name is its file name under Sprites
    /// in Resources.
    /// </summary>
    public enum SpriteIds{row_booster = 21,brown_platform = 31, red_platform = 32, green_platform = 33, pink_platform = 34, yellow_platform = 35, credit_image = 42,
    lives = 43, stars = 44, goldbar = 45, no_network = 46, quit_image = 47};
    private Dictionary<int, Sprite> m_spriteDict = new Dictionary<int, Sprite>();

	void Awake()
	{
		m_GlobalRef = this;
	}

    Sprite LoadSpriteOfId(int spriteId)
    {
        Sprite sprite = null;
        var assetSpriteId = (SpriteIds)spriteId;
        // An int with no SpriteIds member formats as its digits, so 50, for example, gives
        // "Sprites/50".
        var path = string.Format("Sprites/" + assetSpriteId.ToString()); ;
        sprite = LoadSprite(path);

        // A null result is cached too, so a missing sprite is not looked up again. Add assumes the
        // id is absent, which both GetSpriteOfID overloads check first.
        m_spriteDict.Add(spriteId, sprite);

		return sprite;
    }

    Sprite LoadSprite(string path)
    {
        try
        {
            Sprite returnValue = Resources.Load<Sprite>(path);
            return returnValue;
        }
        catch
        {
            return null;
        }
    }

    public static RYSpriteUtility SharedInstance()
    {
        if (m_GlobalRef == null)
        {
            GameObject controller = RYUtilityManagerController.GetController();
            GameObject obj = new GameObject("SpriteUtility");
            obj.transform.parent = controller.transform;
            m_GlobalRef = obj.AddComponent<RYSpriteUtility>();
        }

        return m_GlobalRef;
    }

    public Sprite GetSpriteOfID(int spriteId){
		if (m_spriteDict.ContainsKey(spriteId))
        {
            return m_spriteDict[spriteId];
        }

        return LoadSpriteOfId(spriteId);
    }

    public Sprite GetSpriteOfID(SpriteIds spriteId){
        if (m_spriteDict.ContainsKey((int)spriteId))
        {
            return m_spriteDict[(int)spriteId];
        }

        return LoadSpriteOfId((int)spriteId);
    }

    /// <summary>
    /// Unloads the asset and forgets the id, so the next GetSpriteOfID loads it again.
    /// </summary>
    void UnloadSpriteOdID(int spriteId)
    {
        if (m_spriteDict.ContainsKey(spriteId))
        {
            Resources.UnloadAsset(m_spriteDict[spriteId]);
            m_spriteDict.Remove(spriteId);
        }
    }
	
}
