/*
 * Once the entry animation finishes, spins the loading icon and, after one second, completes the
 * screen through the base exit handler. Both coroutines are started by name.
 */
using System.Collections;
using Almevia.UserInterface;
using UnityEngine;

public class RYLoadingScreen : RYUserInterface
{
    public GameObject mLoadingIcon;

    public RYLoadingScreen() { }

    public override void OnDialogueEntryAnimationCompleted()
    {
        // Start the Loading Animation.
        StartCoroutine("PlayLoadingAnimation");
        // Call the next state controller.
        StartCoroutine("OpenNextUI");
        base.OnDialogueEntryAnimationCompleted();
    }


    IEnumerator PlayLoadingAnimation()
    {
        yield return null;
        Hashtable animSpecifications = new Hashtable();
        // Loops a 0.1 second rotation from z 180, so the icon spins continuously.
        animSpecifications.Add("time", 0.1f);
        animSpecifications.Add("looptype", iTween.LoopType.loop);
        animSpecifications.Add("z",180);
        iTween.RotateFrom(mLoadingIcon, animSpecifications);
    }

    IEnumerator OpenNextUI()
    {
        // The exit comes after a fixed one second, whatever else is loading.
        yield return new WaitForSeconds(1.0f);
        base.OnDialogueExitAnimationCompleted();
    }

}
