using UnityEngine;
using DG.Tweening;

/// <summary>
/// Pooled ingredient piece that leaves a chopped cell. Base of RYIngredientPieceNew, which overrides
/// the fly-to-chef startAnimation; the overload with a destination flies into a collecting blocker.
/// </summary>
public class RYIngridientPiece : RYSpineAnimationModel
{
	protected bool isInUse = false;
	public cellSpinAnimationModel m_cellSpinModel;

	public bool isAvailable()
	{
		return !isInUse;
	}

	public void changeSkin(RYCell cell)
	{
		ChangeSkin(RYCellDisplayManager.SharedInstance().getSkinName(cell));
	}

	public virtual void startAnimation(Vector3 srcPos, RYCell inCell)
	{
		startAnimation(srcPos, inCell, RYGameSceneManager.SharedInstance().mChefController.GetPositionOfCurrentChef().position, false);
	}

	public void startAnimation(Vector3 srcPos, RYCell inCell, Vector3 destPos, bool toCollection)
	{
		isInUse = true;
		transform.DOKill(false);
		transform.position = srcPos;
		gameObject.SetActive(true);
		transform.DOMove(destPos, 0.6f).SetEase(Ease.OutSine).OnComplete(() =>
		{
			isInUse = false;
			gameObject.SetActive(false);
		});
		transform.DOScale(Vector3.zero, 0.6f).SetEase(Ease.OutSine);
	}
}
