using System;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using Almevia;

/// <summary>
/// Pooled goal-collection piece: pops out of the cell and flies to its slot on the goal panel, then
/// hides itself and returns to the pool. The other collection pieces share this flight.
/// </summary>
public class RYGenericGoalCollection : RYPooledPiece
{
	public void startAnimation(Vector3 pos, IngredientBlockers type, IngredientsType ingType)
	{
		begin(pos);
		flyTo(goalPosition(GoalType.eBlockers, (int)type), 0.8f, 0.2f, () => RYGameSceneManager.SharedInstance().GAME_PLAY_SCREEN.UpdateBlockerObjectives(RYGamePlayer.SharedInstance().GOAL_DETAILS, type));
	}

	/// <summary>
	/// The cup cake, basket and candy pieces are started with the cell they leave.
	/// </summary>
	public virtual void startAnimation(Vector3 pos, IngredientBlockers type, IngredientsType ingType, RYCell cell)
	{
		startAnimation(pos, type, ingType);
	}

	protected void begin(Vector3 pos)
	{
		transform.DOKill(false);
		transform.position = pos;
		take();
	}

	/// <summary>
	/// Curved flight to dest; on arrival the piece is hidden and freed, and arrived (if any) updates its goal.
	/// </summary>
	protected void flyTo(Vector3 dest, float time, float delay = 0.2f, TweenCallback arrived = null)
	{
		Vector3 start = transform.position;
		Vector3 mid = (start + dest) / 2 + new Vector3(UnityEngine.Random.Range(0, 2) != 0 ? -0.7f : 0.7f, 0f, 0f);
		Vector3 scale = transform.localScale;
		transform.DOScale(scale * 1.5f, delay).SetEase(Ease.Linear);
		transform.DOScale(scale * 0.4f, time).SetDelay(delay).SetEase(Ease.Linear);
		transform.DOPath(new Vector3[] { start, mid, dest }, time, PathType.CatmullRom, PathMode.Full3D, 10).SetDelay(delay).SetEase(Ease.InCirc).OnComplete(() =>
		{
			transform.localScale = scale;
			free();
			RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_collectible_generic_01);
			arrived?.Invoke();
		});
	}

	/// <summary>
	/// Goal slot as in RYChickeEggCollection: one slot for all recipe goals, then one per other goal
	/// up to the first goal of this type whose subtype is one of subTypes (any subtype if none given).
	/// </summary>
	protected static Vector3 goalPosition(GoalType type, params int[] subTypes)
	{
		Vector3 toRet = new Vector3(-2.5f, 5f, 0f);
		RYGamePlayScreen ui = RYUserInterfaceManager.SharedInstance().GetAnyUSerInterfaceInHierarchy(Almevia.UserInterface.UserInterfaceStates.GameScene) as RYGamePlayScreen;
		List<GoalDetail> details = RYGamePlayer.SharedInstance().GOAL_DETAILS;
		int index = details.Exists(d => d.GOAL_TYPE == GoalType.eRecipe) ? 1 : 0;
		for (int i = 0; i < details.Count; i++)
		{
			if (details[i].GOAL_TYPE == type && (subTypes.Length == 0 || Array.IndexOf(subTypes, details[i].SubType) >= 0))
			{
				break;
			}
			if (details[i].GOAL_TYPE != GoalType.eRecipe)
			{
				index++;
			}
		}
		if (ui != null)
		{
			toRet = ui.getGoalPosition(index);
		}
		return toRet;
	}
}
