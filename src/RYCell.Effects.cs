/*
 * Runs the DOTween animations of a grid cell: endless shake and tilt loops, a one-shot
 * push-and-return move, a punch on conversion, and a curved trip into and out of the grid
 * manager's position for the magic wand. Each shake and tilt method starts its partner when it
 * completes, so these loops run until the tweens on that transform are killed, as
 * resetBlockerSelectionAnimation does for the blocker model. SaveItemMovementDetailsToMagicBowl
 * must run before either magic-bowl move, because both paths read the positions it stores.
 */
using DG.Tweening;
using Almevia;
using UnityEngine;
using UnityEngine.UI;

public partial class RYCell : MonoBehaviour, IRYCell
{
	public int SORTING_ORDER
	{
		get { return m_cellRender.sortingOrder; }
	}

	void shakeLeft()
	{
		// Each 0.05 s step adds -30 degrees and the partner adds +30, so the cell swings about its
		// starting angle with no end.
		transform.DORotate(new Vector3(0,0,-30), 0.05f, RotateMode.LocalAxisAdd).OnComplete(() => { shakeRight(); });
	}

	void shakeRight()
	{
		transform.DORotate(new Vector3(0,0,30), 0.05f, RotateMode.LocalAxisAdd).OnComplete(() => { shakeLeft(); });
	}

	public void blockerSelectionThroughBooster()
	{
		tiltBlockerRight(10);
	}

	public void resetBlockerSelectionAnimation()
	{
		m_blockerSpinModel.transform.DOKill();
		m_blockerSpinModel.transform.localRotation = Quaternion.Euler(Vector3.zero);
	}
	
	void tiltBlockerRight(float val)
	{
		// The first tilt is by val (10 from the booster), then -20 and +20 alternate, so the
		// blocker rocks between +10 and -10 degrees.
		m_blockerSpinModel.transform.DORotate(new Vector3(0,0,val), 0.1f, RotateMode.LocalAxisAdd).OnComplete(() => { tiltBlockerLeft(-20f); });
	}
	
	void tiltBlockerLeft(float val)
	{
		m_blockerSpinModel.transform.DORotate(new Vector3(0,0,val), 0.1f, RotateMode.LocalAxisAdd).OnComplete(() => { tiltBlockerRight(20f); });
	}

	public void shakeIngredient()
	{
		changeSortingOrder(24);
		Vector3 s = transform.localScale;
		// A factor of 1 leaves the scale unchanged.
		float val = 1f;
		s.x *= val;
		s.y *= val;
		s.z *= val;
		transform.localScale = s;
		shakeRight();
	}

	void blastMove()
	{
		if (!RYGamePlayer.SharedInstance().LEVEL_COMPLETE_SHOWN)
		{
			RYGridManager ryGridManager = RYGameSceneManager.SharedInstance().mGridManager;
			if (ryGridManager != null)
			{
				ryGridManager.ingredientMoveEffect(this, true);
			}
		}
	}

	public void moveCellEffect(Vector3 scaleExplode,float awayTime,float returnTime, Vector3 pos, float delay)
	{
		// The flag stops overlapping calls from stacking tweens, and it clears only after the
		// return move finishes.
		if (!moveCellEffectStarted)
		{
			moveCellEffectStarted = true;
			
			// Shake strength is the larger absolute offset component, e.g. pos (0.3, -0.8) gives
			// 0.8.
			float shakeVal = (Mathf.Abs(pos.x) > Mathf.Abs(pos.y)) ? Mathf.Abs(pos.x) : Mathf.Abs(pos.y);
			
			
			m_cellSpinModel.transform.DOScale(scaleExplode, awayTime + returnTime).From();
			m_cellSpinModel.transform.DOShakeRotation(awayTime, new Vector3(0, 0, shakeVal), 10,
					0, true);
			m_cellSpinModel.transform.DOMove(pos, awayTime).SetDelay(delay).SetRelative()
					.SetEase(Ease.InOutBounce)
					.OnComplete(() =>
					{
						m_cellSpinModel.transform.DOLocalMove(Vector3.zero, returnTime)
								.OnComplete(() =>
								{
									moveCellEffectStarted = false;
								});
					});
		}
	}

	public void shakeBlocker()
	{
		// A loop count of -1 repeats forever, until DOKill in resetBlockerSelectionAnimation stops
		// it.
		m_blockerSpinModel.transform.DOShakeRotation(1.0f, new Vector3(0, 0, 90), 0, 0, false)
				.SetLoops(-1);
	}
	
	public void converterEffect()
	{
		m_cellSpinModel.gameObject.transform.DOPunchScale(new Vector3(0.4f, 0.4f, 1f), 0.5f, 4, 0f)
			.OnComplete(() =>
			{
				m_cellSpinModel.gameObject.transform.localScale = Vector3.one;
			});
	}

	public void MoveItemToMagicBowl()
	{
		m_cellRender.sortingOrder = 17;
		Vector3 bowlPos= RYGameSceneManager.SharedInstance().mGridManager.transform.position;
		Vector3 subTracterPos = m_MagicWandItemSourcePos;
		// The control point sits 4 units above the grid and a quarter of the horizontal gap
		// further out, e.g. source x 2 and grid x 0 give x 2.5.
		subTracterPos.y = bowlPos.y +4;
		subTracterPos.x = m_MagicWandItemSourcePos.x + (m_MagicWandItemSourcePos.x - bowlPos.x) / 4;

		Vector3 endPos = bowlPos;
		endPos.y = bowlPos.y +1;
		// Move item.
		Vector3[] WayPoints = {m_MagicWandItemSourcePos, subTracterPos, endPos};
		transform.DOPath(WayPoints, 1, PathType.CatmullRom ).SetEase(Ease.InCirc) ;
		// shrink the item.
		transform.GetChild(0).DOScale(Vector3.zero, 1).SetEase(Ease.InExpo);
	}
	public void SaveItemMovementDetailsToMagicBowl(Vector3 inSourcePos, Vector3 inDestinationPos)
	{
		m_MagicWandItemSourcePos = inSourcePos;
		m_MagicWandItemDestination = inDestinationPos;
	}
	public void MoveItemFromMagicBowl()
	{
		Vector3 bowlPos= RYGameSceneManager.SharedInstance().mGridManager.transform.position;
		
		Vector3 subTracterPos = m_MagicWandItemDestination;
		subTracterPos.y = bowlPos.y +4;
		subTracterPos.x = m_MagicWandItemDestination.x + (m_MagicWandItemDestination.x - bowlPos.x) / 4;

		Vector3 startPoke = bowlPos;
		startPoke.y = bowlPos.y +1;

		// Move item.
		Vector3[] WayPoints = {startPoke, subTracterPos, m_MagicWandItemDestination};
		// Order 12 comes back only once the path ends, and this method does not raise it first; it
		// relies on the earlier move to the bowl.
		transform.DOPath(WayPoints, 1, PathType.CatmullRom ).SetEase(Ease.OutCirc).OnComplete(()=> {
	        // Back To Normal.
	        m_cellRender.sortingOrder = 12;
        });

		// expand item.
		transform.GetChild(0).DOScale(Vector3.one, 1).SetEase(Ease.OutExpo);
	}
}
