using UnityEngine;
using UnityEngine.UI;
using TMPro;
using TextFx;

/// <summary>
/// Hint panel of the game screen; RYGamePlayScreen fills and shows its parts.
/// </summary>
public class RYHintUITemplate : MonoBehaviour
{
	public Transform mBgHolder;
	public Transform mIngredientHintHolder;
	public Image mChefimage;
	public Image mBulbImageImage;
	public TextMeshProUGUI mDescriptionText;
	public TextFxTextMeshProUGUI mDescriptionTextFx;
}
