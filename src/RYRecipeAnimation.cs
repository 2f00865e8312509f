using System.Collections;
using UnityEngine;
using DG.Tweening;
using Almevia;
using Almevia.SpineController;

/// <summary>
/// The recipe pot in the middle of the kitchen: its spine is picked by recipe type and skinned by
/// recipe, it plays idle/drop/finish/served, and carries the smoke, bubbles, overlay and finish effect.
/// </summary>
public class RYRecipeAnimation : RYSpineAnimationModel
{
	public RecipeType mRecipeType;
	public int mCurrentRecipeId;
	public Transform mFinishEffect;
	public SpriteRenderer mOverlay;
	[SerializeField] SpriteRenderer m_smoke;
	[SerializeField] GameObject m_bubble;

	public void AssignRecipeProperties(RecipeType type, int recipeId)
	{
		mRecipeType = type;
		mCurrentRecipeId = recipeId;
		Spine.Unity.SkeletonDataAsset asset = RYSpineAnimationController.SharedInstance().GetRecipeSpineAnimationAsset(type);
		if (asset != null && asset != AnimationModel)
		{
			AnimationModel = asset;
			ReInitialize();
		}
	}

	public void ChangeRecipeSkin(string skinName)
	{
		ChangeSkin(skinName);
	}

	public void UpdateColor(Color color)
	{
		ChangeColor(color);
	}

	public void PlayRecipeAnimation(RecipeAnimationStatus status, bool loop, float timeScale, System.Action<bool> callback, bool setUpPose)
	{
		PlayAnimation(RYSpineAnimationController.SharedInstance().GetRecipeAnimationName(status), callback, loop, timeScale, setUpPose);
	}

	/// <summary>
	/// Brings the pot down from above the view to its place under the recipe controller; after an
	/// intro cut scene it waits for MoveRecipeAfterCutScene instead.
	/// </summary>
	public IEnumerator ResetRecipeObject(bool introCutScene, bool isCutSceneSecond)
	{
		yield return null;
		if (mOverlay != null)
		{
			Color c = mOverlay.color;
			c.a = 1f;
			mOverlay.color = c;
		}
		if (!introCutScene)
		{
			transform.DOLocalMove(Vector3.zero, 0.5f).SetEase(Ease.OutBack);
		}
	}

	public void MoveRecipeAfterCutScene(Ease easeType, float time)
	{
		transform.DOLocalMove(Vector3.zero, time).SetEase(easeType);
	}

	public void StartParallaxEffect(float delayTime)
	{
		transform.DOLocalMoveY(transform.localPosition.y + 0.2f, 0.5f).SetDelay(delayTime).SetLoops(2, LoopType.Yoyo);
	}

	public void SetSmokeEnable(bool enable)
	{
		if (m_smoke != null)
		{
			m_smoke.gameObject.SetActive(enable);
		}
	}

	public void changeSmokeAlpha(float alpha)
	{
		if (m_smoke != null)
		{
			Color c = m_smoke.color;
			c.a = alpha;
			m_smoke.color = c;
		}
	}

	public void setBubbleEnable(bool enable)
	{
		if (m_bubble != null)
		{
			m_bubble.SetActive(enable);
		}
	}
}
