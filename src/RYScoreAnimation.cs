/*
 * Pooled floating label that shows a combo number or short text, rises above a point and fades
 * out. The pool checks isAvailable, StartAnimation or StartTextAnimation marks the label in use,
 * and the move tween's completion hides it and frees it again.
 */
using UnityEngine;
using TMPro;
using DG.Tweening;
using Almevia;
using UnityEngine.UI;

public class RYScoreAnimation : MonoBehaviour
{
	private bool isInUse = false;
	[SerializeField] private TextMeshPro mComboText;
	[SerializeField] private MeshRenderer mRenderer;
	[SerializeField] private RYScoreWave mScoreWave;
	[SerializeField] private TextContainer mTextContainer;
	public bool isAvailable()
	{
		return !isInUse;
	}
	
	private void onAnimComplete()
	{
		animationDone();
	}
	
	private void animationDone()
	{
		gameObject.SetActive(false);
		isInUse = false;
	}
	
	private void updateAlpha(float val)
	{
		Color alphaColor = mComboText.color;
		alphaColor.a = val;
		mComboText.color = alphaColor;
	}
	/// <summary>
	/// Curves upward 0.75 over 1 s through a middle point shifted 0.25 to a random side. For
	/// example, a start of (1, 2, 0) gives a middle of (1.25 or 0.75, 2.375, 0) and an end of (1,
	/// 2.75, 0). The text fades during the second half.
	/// </summary>
	public void StartAnimation(Vector3 srcPos, Vector3 destPos, float comboCount, Color inColor ,IngredientsType type)
	{
		mTextContainer.width = 20;
		gameObject.SetActive (false);
		gameObject.transform.position = srcPos;
		Color alphaColor = mComboText.color;
		alphaColor = inColor;
		alphaColor.a = 1f;
		// The fill stays white; the given colour is used only for the outline.
		mComboText.color = Color.white;
		
		isInUse = true;
		
		mComboText.outlineColor = inColor;
		mComboText.text = comboCount.ToString();
		mRenderer.sortingOrder = 22;
		
		gameObject.transform.position = srcPos;
		
		bool signVal = Random.Range(0,2) <= 0 ? false:true;
		
		gameObject.SetActive (true);
		mScoreWave.AnimateText = true;
		mScoreWave.enabled = true;
		float randomX = 0.25f;
		Vector3[] path = new Vector3[]{srcPos,new Vector3(srcPos.x + ((signVal) ? +randomX: -randomX),0.5F*(new Vector3(srcPos.x,0.75f+srcPos.y,srcPos.z).y-srcPos.y)+srcPos.y,0),new Vector3(srcPos.x,0.75f+srcPos.y,srcPos.z)};
		
		transform.DOPath(path, 1.0f, PathType.CatmullRom, PathMode.Full3D, 10, null)
			.SetEase(Ease.Linear).OnComplete(onAnimComplete);
		
		mComboText.DOFade(0f, 0.5f).SetDelay(0.5f).SetEase(Ease.Linear);
	}
	
	/// <summary>
	/// Uses a wider container for text. It starts 0.5 above the source at x = 0 and rises 0.7 over
	/// 1 s, without the wave effect. The fade ends at 0.8 s, so the text is invisible before the
	/// move completes.
	/// </summary>
	public void StartTextAnimation(Vector3 srcPos, Vector3 destPos, string inText, Color inColor, IngredientsType type)
	{
		mTextContainer.width = 60;
		gameObject.SetActive (false);
		gameObject.transform.position = srcPos;
		Color alphaColor = mComboText.color;
		alphaColor = inColor;
		alphaColor.a = 1f;
		mComboText.color = Color.white;
		
		isInUse = true;
		
		mComboText.outlineColor = inColor;
		mComboText.text = inText;
		mRenderer.sortingOrder = 22;
		
		srcPos = srcPos + new Vector3(0f,0.5f,0f);
		srcPos.x = 0;
		gameObject.transform.position = srcPos;
		
		gameObject.SetActive (true);
		mScoreWave.enabled = false;
		Vector3 topPos = srcPos;
		Vector3[] path = new Vector3[]{srcPos,new Vector3(0,0.7f+srcPos.y,srcPos.z)};
		
		transform.DOMoveY(topPos.y +0.7f,1.0f).SetEase(Ease.Linear).OnComplete(onAnimComplete);
		mComboText.DOFade(0f, 0.5f).SetDelay(0.3f).SetEase(Ease.Linear);
	}
}
