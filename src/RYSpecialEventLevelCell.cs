/*
 * Shows one level on the special-event map. Initialize sets the number text, the medal visibility
 * and the unlocked state. AnimateLevelCell flickers the cell between two sprites every 0.3 s with
 * InvokeRepeating and always ends on the unlocked sprite.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class RYSpecialEventLevelCell : MonoBehaviour
{
    [SerializeField]
    private Image m_levelImage;
    [SerializeField]
    private TextMeshProUGUI m_levelNumberText;
    [SerializeField]
    private GameObject m_medalsMainParent;

    [SerializeField]
    private GameObject m_levelNumberParentObj;
    [SerializeField]
    private GameObject[] m_medalsImage;

    private bool m_isLevelUnlocked;

    public bool IS_UNLOCKED
    {
        get { return m_isLevelUnlocked; }
    }

    //to initialize the level cell for the levelnumber
    public void Initialize(int levelNumber, bool isUnlocked, int numberOfMedals, bool isLastUnLocked)
    {
        // The medals are hidden on the last unlocked level. On the others, the first
        // numberOfMedals of exactly three medal objects are shown (2 shows the first two), so
        // m_medalsImage needs at least three entries.
        m_isLevelUnlocked = isUnlocked;

        if (isUnlocked)
        {
            m_levelNumberText.text = levelNumber.ToString();
            m_medalsMainParent.SetActive(!isLastUnLocked);

            if (!isLastUnLocked)
            {
                for (int i=0; i<3;i++)
                {
                    m_medalsImage[i].SetActive((i < numberOfMedals) ? true : false);
                }
            }
            if (m_levelNumberParentObj != null)
            {
                m_levelNumberParentObj.SetActive(true);
            }
        }
        else
        {
            if (m_levelNumberParentObj != null)
            {
                m_levelNumberParentObj.SetActive(false);
            }
            m_levelNumberText.text = string.Empty;
            m_medalsMainParent.SetActive(false);
        }
    }
    public void AssignLockStatusSprite(Sprite lockStatusSprite)
    {
        m_levelImage.sprite = lockStatusSprite;
    }

    /// <summary>
    /// i counts flicker ticks and is never reset; isLightOn starts false, so the first tick shows
    /// the locked sprite.
    /// </summary>
    Sprite lockedSprite1, unLockedSprite2;
    int i = 0;
    bool isLightOn;
    public void AnimateLevelCell(Sprite lockedSprite,Sprite unLockedSprite)
    {
        lockedSprite1 = lockedSprite;
        unLockedSprite2 = unLockedSprite;

        InvokeRepeating("GetLightAnimation", 0.00f, 0.3f);
    }
    public void ShowunlockedAnimation()
    {

    }
    /// <summary>
    /// Ticks come at 0, 0.3, 0.6 s and so on; on the seventh tick i exceeds 6, the repeat is
    /// cancelled and the unlocked sprite is set for good.
    /// </summary>
    void GetLightAnimation()
    {
        i++;
        isLightOn = !isLightOn;
        if (isLightOn)
        {
            m_levelImage.sprite = lockedSprite1;
        }
        else
        {
            m_levelImage.sprite = unLockedSprite2;
        }
        if (i > 6)
        {
            CancelInvoke("GetLightAnimation");
            m_levelImage.sprite = unLockedSprite2;
        }
    }

   
}
