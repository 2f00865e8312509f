using UnityEngine;

/// <summary>
/// Plays the bursts over the kitchen set when a recipe or the level is finished. The effect prefabs
/// are loaded from Resources ("Effects/LevelFinishEffect", "Effects/RecipeFinishEffect"); while one
/// plays, CanPlayDropAnimation keeps the recipe from playing its drop.
/// </summary>
public class RYEffectManager : MonoBehaviour
{
    private static RYEffectManager mGlobalRef;

    private const float kEffectDuration = 2f;

    private float mEffectEndTime;

    public static RYEffectManager SharedInstance()
    {
        if (mGlobalRef == null)
        {
            GameObject obj = new GameObject("EffectManager");
            obj.transform.SetParent(RYUtilityManagerController.GetController().transform);
            mGlobalRef = obj.AddComponent<RYEffectManager>();
        }
        return mGlobalRef;
    }

    /// <summary>
    /// True while a finish effect is on screen.
    /// </summary>
    public bool CanPlayDropAnimation
    {
        get { return Time.time < mEffectEndTime; }
    }

    public void createLevelFinishAnimation(Vector3 inPosition)
    {
        CreateEffect("Effects/LevelFinishEffect", inPosition);
    }

    public void createRecipeFinishAnimation(Vector3 inPosition)
    {
        CreateEffect("Effects/RecipeFinishEffect", inPosition);
    }

    private void CreateEffect(string inPath, Vector3 inPosition)
    {
        mEffectEndTime = Time.time + kEffectDuration;
        GameObject prefab = Resources.Load<GameObject>(inPath);
        if (prefab != null)
        {
            GameObject effect = Instantiate(prefab, inPosition, Quaternion.identity);
            Destroy(effect, kEffectDuration);
        }
    }
}
