/*
 * Arranges one kitchen set's sprites. Awake widens TintWall to the camera view, setters fill the
 * appliance sprites and the left and right item slots, and setAllOrderLayer derives sorting orders
 * from world z. setItemAnimation enables an item's animator, StartItemAnimation triggers it and
 * resetAnimation disables it again. MaxHealth and the last-recipe flag are only stored for
 * callers.
 */
using UnityEngine;

public class RYKitchenSetManager : MonoBehaviour {

    public SpriteRenderer appliances_top;
    public SpriteRenderer appliance_center;
    public SpriteRenderer appliances_base;

    /// <summary>
    /// Left slots get mirrored sprites (flipX true) and right slots unmirrored ones. Indices into
    /// both arrays are not range-checked, so an index out of range throws.
    /// </summary>
    [SerializeField]
    KitchenSetItems[] LeftItem;

    [SerializeField]
    KitchenSetItems[] RightItem;
    public SpriteRenderer TintWall;
    public GameObject Flame;
    public Renderer flameRenderer;
    private int MaxHealth;
    private bool isLastRecipe;
    private int topOrder;
    /// <summary>
    /// Camera distance, used only by Awake to size TintWall.
    /// </summary>
    private float defaultCamTintDistant = 1.709883f;

    // Use this for initialization
    void Awake()
    {
        // View height for a 30-degree half-angle at that distance, about 1.974. With a 16/9 aspect
        // the width is near 3.51, giving a scaleFactor of 1013 * 3.51 / 100, about 35.56; only the
        // x scale changes.
        float height = 2.0f * defaultCamTintDistant * Mathf.Tan(30.0f * Mathf.Deg2Rad);
        float width = height * RYEnvtCamController.SharedInstance().GetAspectRatio();
        float scaleFactor = (1013.0f * width) / 100.0f;
        TintWall.transform.localScale = new Vector3(scaleFactor, TintWall.transform.localScale.y , TintWall.transform.localScale.z);
    }

    /// <summary>
    /// The sorting order is world z times -10, truncated toward zero, so lower z draws in front: z
    /// 2.35 gives -23 and z -0.5 gives 5. The order is returned so callers can stack other
    /// renderers on it.
    /// </summary>
    int setOrderLayer(Transform tra, SpriteRenderer spre)
    {
        int order = (int)(tra.position.z * (-10));
        spre.sortingOrder = order;
        return order;
    }

    public SpriteRenderer getBgWallSpriteRenderer()
    {
        return TintWall;
    }

    public void SetActiveStatusOfItems(bool isActive)
    {
        for(int i = 0; i < LeftItem.Length; i++)
        {
            LeftItem[i].mSpriteRenderer.gameObject.SetActive(isActive);
        }
        for (int i = 0; i < RightItem.Length; i++)
        {
            RightItem[i].mSpriteRenderer.gameObject.SetActive(isActive);
        }
    }

    public void setAllOrderLayer()
    {
        topOrder = setOrderLayer(appliances_top.transform, appliances_top);
        // Center and flame go one and two orders above the top sprite regardless of their own z,
        // so they always draw over it.
        appliance_center.sortingOrder = topOrder+1;
        flameRenderer.sortingOrder = topOrder + 2;
        setOrderLayer(appliances_base.transform, appliances_base);

        // Item orders are read from each slot's position transform at call time, so positions must
        // be set before this call for the orders to match.
        for (int i = 0; i < LeftItem.Length; i++)
        {
            setOrderLayer(LeftItem[i].mItemPosition.transform, LeftItem[i].mSpriteRenderer);
        }

        for (int i = 0; i < RightItem.Length; i++)
        {
            setOrderLayer(RightItem[i].mItemPosition.transform, RightItem[i].mSpriteRenderer);
        }

        setOrderLayer(TintWall.transform, TintWall);
    }

    public int GetTopApplinceOrder()
    {
        return topOrder;
    }

    public void setAppliancesTop(Sprite appliancesSprite)
    {
        appliances_top.sprite = appliancesSprite;
    }

    public void setAppliancesCenter(Sprite appliancesSprite)
    {
        appliance_center.sprite = appliancesSprite;
    }

    public void setAppliancesBase(Sprite appliancesSprite)
    {
        appliances_base.sprite = appliancesSprite;
    }

    public void setLeftItemPossition(int itemIndex, Vector3 itemPos)
    {
        LeftItem[itemIndex].mItemPosition.transform.localPosition = itemPos;
    }

    public void setLeftItemSprite(int itemIndex, Sprite sprite)
    {
        SpriteRenderer spriteRenderer = LeftItem[itemIndex].mSpriteRenderer;
        spriteRenderer.sprite = sprite;
        spriteRenderer.flipX = true;
    }

    public void setRightItemPossition(int itemIndex, Vector3 itemPos)
    {
        RightItem[itemIndex].mItemPosition.transform.localPosition = itemPos;
    }

    public void setRightItemSprite(int itemIndex, Sprite sprite)
    {
        SpriteRenderer spriteRenderer = RightItem[itemIndex].mSpriteRenderer;
        spriteRenderer.sprite = sprite;
        spriteRenderer.flipX = false;
    }

    /// <summary>
    /// Only enabled animators, which setItemAnimation turns on, receive isDrop; other slots are
    /// skipped.
    /// </summary>
    public void StartItemAnimation()
    {
        for (int i = 0; i < LeftItem.Length; i++)
        {
            Animator anim = LeftItem[i].mAnim;
            if(anim.enabled)
                anim.SetBool("isDrop", true);
        }
        for (int i = 0; i < RightItem.Length; i++)
        {
            Animator anim = RightItem[i].mAnim;
            if (anim.enabled)
                anim.SetBool("isDrop",true);
        }
    }

    /// <summary>
    /// Clears isDrop and disables each enabled animator, so a later StartItemAnimation ignores that
    /// slot until setItemAnimation assigns a controller again.
    /// </summary>
    public void resetAnimation()
    {
        for (int i = 0; i < LeftItem.Length; i++)
        {
            Animator anim = LeftItem[i].mAnim;
            if (anim.enabled)
            {
                anim.SetBool("isDrop", false);
                anim.enabled = false;
            }
        }
        for (int i = 0; i < RightItem.Length; i++)
        {
            Animator anim = RightItem[i].mAnim;
            if (anim.enabled)
            {
                anim.SetBool("isDrop", false);
                anim.enabled = false;
            }
        }
    }

    public void setItemAnimation(int itemIndex, RuntimeAnimatorController controller, bool isLeft)
    {
        Animator anim;
        if (isLeft)
            anim = LeftItem[itemIndex].mAnim;
        else
            anim = RightItem[itemIndex].mAnim;
        anim.runtimeAnimatorController = controller;
        anim.enabled = true;
    }

    public void SetMaxHealth(int health)
    {
        MaxHealth = health;
    }

    public int GetMaxHealth()
    {
        return MaxHealth;
    }

    public void SetActiveFlame(bool isActive)
    {
        Flame.SetActive(isActive);
    }

    public void SetAsLastRecipe(bool isLast)
    {
        isLastRecipe = isLast;
    }

    public bool IsLastRecipe()
    {
        return isLastRecipe;
    }

    /// <summary>
    /// Chooses between two fixed local positions for the flame.
    /// </summary>
    public void FlameReposition(bool isAdjust)
    {
        if (isAdjust)
        {
            Flame.transform.localPosition = new Vector3(0.115f, 1.82f, 0.21f);
        }
        else
        {
           Flame.transform.localPosition = new Vector3(0.115f, 2.02f, 0.64f);
        }
    }

    /// <summary>
    /// Serializable so the slot arrays can be filled in the Inspector.
    /// </summary>
    [System.Serializable]
    public class KitchenSetItems
    {
        public SpriteRenderer mSpriteRenderer;
        public Transform mItemPosition;
        public Animator mAnim;
    }
    enum PillarShowcase
    {
        PillarWall,
        PillarWall3d,
        Stand_1,
        Stand_2,
        Stand_3,
        PictureFramePossition,
        UpCenterPosstion,
        DownCenterPossition,
        DownRightPossition,
        DownLeftPossition,
        DownLeftOuterPossition
    }
}
