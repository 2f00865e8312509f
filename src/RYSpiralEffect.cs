/*
 * Pooled particle effect tinted by ingredient type. StartEffect moves the object to the given
 * position, colours both particle systems and plays the main one. It then starts a coroutine that
 * waits a fixed time, runs the callback, hides the object and marks it free for isAvailable.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;
using Object = System.Object;

public class RYSpiralEffect : MonoBehaviour
{
    private bool m_isInUse = false;
    [SerializeField] ParticleSystem mParticleTail;
    [SerializeField] ParticleSystem mParticleMain;
    private Action m_callback;

 
    public bool isAvailable()
    {
        return !m_isInUse;
    }


    /// <summary>
    /// Meat, fruit, milk, spice and veggie types get fixed colours, with RGB bytes divided by 255
    /// into Unity's 0 to 1 range; for example, 245/255 is about 0.96. Any other type stays white.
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

    public void StartEffect(Vector3 pos, Almevia.IngredientsType convToIngType, Action callcak = null)
    {
        m_callback = callcak;
        m_isInUse = true;
        gameObject.transform.position = pos;
        gameObject.SetActive(true);

        var main = mParticleTail.main;
        {
            var minMaxGradiant = getColorByType(convToIngType);
            main.startColor = new ParticleSystem.MinMaxGradient(minMaxGradiant);
        }
        
        var main2 = mParticleMain.main;
        {
            var minMaxGradiant = getColorByType(convToIngType);
            main2.startColor = new ParticleSystem.MinMaxGradient(minMaxGradiant);
        }

        mParticleMain.Play();
        
        StartCoroutine(waitAndDisable());
    }

    private IEnumerator waitAndDisable()
    {
        yield return Almevia.RYConstants.kPointFourSeconds;
        // The callback runs before the object is hidden and freed.
        if(m_callback != null)
        {
            m_callback();
        }
        gameObject.SetActive(false);
        mParticleMain.Play(false);
        m_isInUse = false;
    }

}
