/*
 * Pooled splash effect for an ingredient. displaySplash places it, sets up particles according to
 * the ingredient and booster, and starts a 2.5 s linear fade of the splash sprite. When the fade
 * ends, onComplete hides the sprite, stops the drops and stain, and marks the object free for
 * isAvailable. Candy ingredients produce no splash and leave the object free.
 */
using UnityEngine;
using DG.Tweening;
using Almevia;

public class RYSplashesNew : MonoBehaviour {

    private bool isInUse = false;

    private Texture2D m_piecesTexture;

    [SerializeField]
    private ParticleSystem m_dropsParticle;

    [SerializeField]
    private SpriteRenderer m_splashSpriteRedner;

    [SerializeField]
    private ParticleSystem m_ingredientPieces;

    [SerializeField]
    private ParticleSystem m_stainParticle;

    [SerializeField]
    private ParticleSystem m_stainRayRight, m_stainRayLeft;

    [SerializeField]
    private Renderer m_ingredientPiecesRenderer, m_dropParticleRenderer;

    /// <summary>
    /// Five types get fixed colours, with bytes divided by 255 into the 0 to 1 range; any other
    /// type stays white.
    /// </summary>
    private Color getColorByType(Almevia.IngredientsType type)
    {
        Color color = Color.white;
        switch (type)
        {
            case Almevia.IngredientsType.eMeat:
                color = new Color(245 / 255f, 115 / 255f, 136 / 255f);
                break;
            case Almevia.IngredientsType.eFruits:
                color = Color.red; // GAMEFEED-148
                break;
            case Almevia.IngredientsType.eMilkProducts:
				color = Color.yellow; // GAMEFEED-148
                break;
            case Almevia.IngredientsType.eSpices:
                color = new Color(190 / 255f, 92 / 255f, 47 / 255f);
                break;
            case Almevia.IngredientsType.eVeggies:
                color = new Color(65 / 255f, 142 / 255f, 27 / 255f);
                break;
        }

        return color;
    }

    /// <summary>
    /// Determines whether this instance is available.
    /// </summary>
    /// <returns><c>true</c> if this instance is avlaible; otherwise, <c>false</c>.</returns>
    public bool isAvailable()
    {
        return !isInUse;
    }

    /// <summary>
    /// Tween setter that changes only the alpha, keeping the sprite's colour.
    /// </summary>
    private void alphaChange(float val)
    {
        Color c = m_splashSpriteRedner.color;
        c.a = val;
        m_splashSpriteRedner.color = c;
    }

    private void onComplete()
    {
        m_splashSpriteRedner.gameObject.SetActive(false);
        m_dropsParticle.Stop(true);
        m_stainParticle.Stop(true);
        isInUse = false;
    }

    public void displaySplash(Vector3 pos,Almevia.IngredientsType type, Almevia.IngredientSet set1, Almevia.IngredientBoosters ingBooster, bool isBlast = false)
    {
        // Returns before isInUse is set, so the slot stays free.
        if(type == Almevia.IngredientsType.eCandyIngredient || RYGamePlayer.SharedInstance().IsCandyTypeIngredient(type))
        {
            return;
        }
        else if (ingBooster == Almevia.IngredientBoosters.eMagicalHatBooster)
        {
            isInUse = true;
            gameObject.transform.position = pos;
            // Reading Renderer.material gives this renderer its own material instance, so changing
            // its texture leaves other renderers untouched.
            var mat = m_ingredientPiecesRenderer.material;
            Sprite sprite = RYCellDisplayManager.SharedInstance().getIngredientBoosterPiecesSprites((int)type, set1);
            // Copies the sprite's rectangle out of its atlas into a texture of its own, so the
            // particles show just that piece; GetPixels needs the source texture to be readable.
            Texture2D tex = new Texture2D((int)sprite.rect.width, (int)sprite.rect.height);
            Color[] cols = sprite.texture.GetPixels((int)sprite.rect.x,
                (int)sprite.rect.y,
                (int)sprite.rect.width,
                (int)sprite.rect.height);
            tex.SetPixels(cols);
            tex.Apply();
            // Only the latest copied texture is kept; the previous one is destroyed to free its
            // memory.
            if (m_piecesTexture != null)
            {
                Destroy(m_piecesTexture);
            }
            m_piecesTexture = tex;
            mat.mainTexture = tex;
            m_ingredientPiecesRenderer.material = mat;
            m_ingredientPieces.Play(true);
            DOTween.To(alphaChange, 1.0f, 0.0f, 2.5f).OnComplete(onComplete).SetEase(Ease.Linear);
        }
        else
        {
            {
                isInUse = true;
                gameObject.transform.position = pos;
                // A blast skips the stain, rays and drops, leaving only the ingredient pieces.
                if (!isBlast)
                {
                    var main = m_stainParticle.main;
                    main.startColor = new ParticleSystem.MinMaxGradient(getColorByType(type));
                    var main1 = m_stainRayRight.main;
                    main1.startColor = new ParticleSystem.MinMaxGradient(getColorByType(type));
                    var main2 = m_stainRayLeft.main;
                    main2.startColor = new ParticleSystem.MinMaxGradient(getColorByType(type));
					m_dropsParticle.Play(true);
                    m_dropParticleRenderer.material = RYCellDisplayManager.SharedInstance().getStainDropmaterial(type);
                    m_stainParticle.Play(true);
                }
                var material = RYCellDisplayManager.SharedInstance().getIngredientPiecesSprites((int)type, set1);
                // Types without a pieces material show no pieces but still fade and free the
                // object.
                if (material != null)
                {
                    m_ingredientPiecesRenderer.material = material;
                    m_ingredientPieces.Play(true);
                }
                // Alpha goes from 1 to 0 linearly over 2.5 s, for example 0.6 after 1 s, and
                // onComplete then frees the object.
                DOTween.To(alphaChange, 1.0f, 0.0f, 2.5f).OnComplete(onComplete).SetEase(Ease.Linear);
		    }
            
        }
       
    }
}
