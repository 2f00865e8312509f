using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class SkillCardCell : MonoBehaviour
{
    [SerializeField]
    private Image m_cardBaseImage;

    [SerializeField]
    private Image m_mainItemImage;

    [SerializeField]
    private Image m_badgeImage;

    [SerializeField]
    private TextMeshProUGUI m_skillCardCount;

    [SerializeField]
    private TextMeshProUGUI m_skillCardName;

    [SerializeField]
    private SkillCardStars[] m_starsObject;

    private int m_skillCardId;
    private Almevia.SkillCardType m_cardType;

    /// <summary>
    /// Sets the name from the localised skill data and restarts every star from scale zero,
    /// stopping the twinkle it had from an earlier update.
    /// typeIndex is not used here.
    /// </summary>
    public void UpdateSkillCardCell(int skillCardID, Almevia.SkillCardType cardType, int typeIndex)
    {
        m_skillCardId = skillCardID;
        m_cardType = cardType;

        m_skillCardName.text = RYLocalizationManager.SharedInstance().getLocalizedString(RYSkillsDetailManager.SharedInstance().GetSkillData(skillCardID, cardType, SkillParam.eSkillName) as string);

        for (int i = 0; i < m_starsObject.Length; i++)
        {
            // Stars start at zero scale so each one appears only after its own random delay.
            m_starsObject[i].StopAnimating();
            m_starsObject[i].transform.localScale = Vector3.zero;
            m_starsObject[i].StartAnimating();
        }
    }
}
