/*
 * Swaps which of four timeline assets the attached PlayableDirector holds and then plays it, so a
 * VerticalScroll can run an up or down animation, or the variant used when the step reaches the
 * end of the list. The director is looked up once in Start, so the Play methods depend on Start
 * having run first.
 */
using UnityEngine;
using UnityEngine.Playables;

public class ElementsVerticalScroll : MonoBehaviour
{
    public PlayableAsset scrollUp;
    public PlayableAsset scrollUpLast;
    public PlayableAsset scrollDown;
    public PlayableAsset scrollDownLast;

    PlayableDirector playableDirector;

    void Start()
    {
        playableDirector = GetComponent<PlayableDirector>();
        if (playableDirector == null)
            return;
    }


    public void PlayUpAnimation()
    {
        playableDirector.playableAsset = scrollUp;
        playableDirector.Play();
    }

    public void PlayUpLastAnimation()
    {
        playableDirector.playableAsset = scrollUpLast;
        playableDirector.Play();
    }

    public void PlayDownAnimation()
    {
        playableDirector.playableAsset = scrollDown;
        playableDirector.Play();
    }

    public void PlayDownLastAnimation()
    {
        playableDirector.playableAsset = scrollDownLast;
        playableDirector.Play();
    }
}
