/*
 * Animates a pooled chicken-egg blocker being collected. startAnimation loads the skeleton for the
 * blocker type and starts CollectionAnim. That dip leads to pulledOut, which arcs the sprite to
 * its goal icon, and then to moveCompleted, which frees the object and refreshes the goals panel.
 * DOTween OnComplete callbacks fix the order of these steps. A second chain, moveItemNew,
 * moveCompletedNew and moveToGoalPanel, parks the item in a collection slot borrowed from the
 * player before flying it to the goal.
 */
using UnityEngine;
using System.Collections;
using Spine.Unity;
using DG.Tweening;
using System.Collections.Generic;
using Almevia;
public class RYChickeEggCollection : MonoBehaviour
{
	public ParticleSystem m_partSystem;
	public cellSpinAnimationModel m_cellSpinModel;
	Vector3 mAllocatedPosition;

	[SerializeField]
	SpriteRenderer yellowBackground;

	[SerializeField]
	SpriteRenderer redBackground;

	[SerializeField]
	Renderer mRenderer;
	IngredientBlockers m_blockerId;



	
	/// <summary>
	/// Set in startAnimation and cleared only in moveCompleted, so isAvailable stays false for the
	/// whole flight.
	/// </summary>
	bool m_isInUse = false;

	public void startAnimation(Vector3 pos, IngredientBlockers type)
	{
		// Kills any scale tween left on the spine model from earlier use before forcing its scale
		// back to one.
		m_cellSpinModel.gameObject.transform.DOKill(false);
		m_cellSpinModel.gameObject.transform.localScale = Vector3.one;
		gameObject.SetActive(true);
		// Both backgrounds start transparent so the 0.5s fade in animateImageAlpha rises from
		// zero.
		Color cl  = yellowBackground.color;
		cl.a = 0;
		yellowBackground.color = cl;

		 cl  = redBackground.color;
		 cl.a = 0;
		 redBackground.color = cl;

		SkeletonDataAsset asset = RYCellDisplayManager.SharedInstance().getBlockerSkeletonData(type);
		m_blockerId = type;
		m_cellSpinModel.setSkeletonAsset(asset);

		mRenderer.sortingOrder = 40;
		m_cellSpinModel.playAnimationNoRandom("b_happy", true);
		m_isInUse = true;
		// The sound plays only when exactly three collection places are vacant.
		if(RYGamePlayer.SharedInstance().TOTAL_VACANT_PLACE_FOR_COLLECTION == 3)
		{
			RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_chicken_collection);
		}
		CollectionAnim();
	}

	void itemCollectionAnimation(Vector3 pos)
	{
		moveItemNew();
	}

	void animateImageAlpha()
	{
		yellowBackground.DOFade(1, 0.5f).OnComplete(animateAlphaComplete);
		redBackground.DOFade(1, 0.5f).OnComplete(animateAlphaComplete);
	}

	/// <summary>
	/// Runs as each fade finishes and stops the particles started with it.
	/// </summary>
	void animateAlphaComplete()
	{
		m_partSystem.Stop(true);
	}



	void moveItemNew()
	{
		// The slot is held until moveToGoalPanel hands it back 1.8 seconds after arrival.
		mAllocatedPosition = RYGamePlayer.SharedInstance().getAvailablePositionForCollection();

		transform.DOPath(new Vector3[]{gameObject.transform.position, mAllocatedPosition}, 0.9f, PathType.CatmullRom, PathMode.Full3D, 10).OnComplete(moveCompletedNew).SetEase(Ease.Linear);

		gameObject.transform.DOScale(gameObject.transform.localScale * 2, 0.2f).SetEase(Ease.Linear);
	}

	void moveCompletedNew()
	{
		animateImageAlpha();
		m_partSystem.Play(true);
		gameObject.transform.DOScale(gameObject.transform.localScale * 1.8f, 0.6f).SetEase(Ease.Linear);
		
		StartCoroutine(moveToGoalPanel());
	}

	IEnumerator moveToGoalPanel()
	{
		yield return new WaitForSeconds(1.8f);
		RYGamePlayer.SharedInstance().addToAvailablePosition(mAllocatedPosition);

		m_partSystem.Stop(true);

		yellowBackground.DOFade(0, 0.01f).OnComplete(animateAlphaComplete);
		redBackground.DOFade(0, 0.01f).OnComplete(animateAlphaComplete);
		gameObject.transform.DOMove(destinationPosition(), 0.8f).OnComplete(moveCompleted).SetEase(Ease.Linear);

		gameObject.transform.DOScale(new Vector3(0.27f, 0.27f, 0f), 0.6f).SetEase(Ease.Linear);
	}

	public bool isAvailable()
	{
		return !m_isInUse;
	}
	void moveCompleted()
	{
		gameObject.transform.localScale = Vector3.zero;
		m_isInUse = false;
		RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_collectible_generic_01);

		RYGamePlayer.SharedInstance().updateChickenEggBlockerGoalsPanel();
	}

	Vector3 destinationPosition()
	{
		Vector3 toRet = new Vector3(-2.5f, 5f, 0f);

		RYGamePlayScreen ui = RYUserInterfaceManager.SharedInstance().GetAnyUSerInterfaceInHierarchy(Almevia.UserInterface.UserInterfaceStates.GameScene) as RYGamePlayScreen;

		// The index counts one for recipe goals if any exist, then one for each non-recipe goal
		// before this blocker's goal. For example, [recipe, blocker 5, blocker 7] with this
		// blocker 7 gives 1 + 1 = 2.
		int indexToUse = 0;

		List<GoalDetail> details = RYGamePlayer.SharedInstance().GOAL_DETAILS;

		for(int i = 0; i < details.Count; i++)
		{
			if(details[i].GOAL_TYPE == GoalType.eRecipe)
			{
				indexToUse++;
				break;
			}
		}
		
		for(int i = 0; i < details.Count; i++)
		{
			if(details[i].GOAL_TYPE == GoalType.eBlockers && details[i].SubType == (int)m_blockerId)
			{
				break;
			}
			else if(details[i].GOAL_TYPE != GoalType.eRecipe)
			{
				indexToUse++;
			}
		}
		if(ui != null)
		{
			toRet = ui.getGoalPosition(indexToUse);


		}
		return toRet;

	}

	void CollectionAnim()
	{
		Vector3[] path = new Vector3[3];
		path[0] = gameObject.transform.position;
		path[1] = gameObject.transform.position; 
		path[2] = gameObject.transform.position; 

		// The net drop is 0.25 units, and the first two points are identical.
		path[2].y -= 0.5f;
		path[2].y += 0.25f;

		animateImageAlpha();
		m_partSystem.Play(true);
		
		m_cellSpinModel.gameObject.transform.DOScale(Vector3.one*1.5f, 0.2f).SetEase(Ease.Linear);

		
		transform.DOPath(path, 0.4f, PathType.CatmullRom, PathMode.Full3D, 10).OnComplete(pulledOut).SetEase(Ease.Linear);
		
	}

	void pulledOut()
	{
		// Killing the fades before they finish skips their OnComplete, so the delayed fade-outs
		// stop the particles instead.
		yellowBackground.DOKill();
		redBackground.DOKill();

		yellowBackground.DOFade(0, 0.01f).OnComplete(animateAlphaComplete).SetDelay(1);;
		redBackground.DOFade(0, 0.01f).OnComplete(animateAlphaComplete).SetDelay(1);;
		
		Vector3[] path = new Vector3[3];

		path[0] = gameObject.transform.position;

		path[2] = destinationPosition();//goal position
		path[1] = (path[0] + path[2]) / 2;
		
		// The midpoint shifts 0.7 at random to bend the arc, and the shift flips if the point
		// would come within 0.5 of the screen edge. For example, with half width 2.81 and mid 2.5,
		// +0.7 gives 3.7 > 2.81, so mid becomes 1.8.
		float mid = path[1].x;
		
		float worldHeight = (float)(Camera.main.orthographicSize * 2);
		float worldWidth = (float)(worldHeight * Camera.main.aspect);
		
		float randNum = Random.Range(0, 2) != 0 ? -0.7f : 0.7f;
		if(Mathf.Abs(mid + randNum) + 0.5f > worldWidth/2)
		{
			mid -= (1*randNum);	
		}
		else
		{	
			mid += randNum;	
		}	
		path[1].x = mid;
		
		transform.DOPath(path, 0.8f, PathType.CatmullRom, PathMode.Full3D, 10).OnComplete(moveCompleted).SetEase(Ease.InCirc).SetDelay(1);
		return;		
	}
}
