/*
 * Fades a black mask in, runs the caller's action while the screen is covered, then fades the mask
 * out, ignoring new requests until the sequence ends.
 */
using System;
using UnityEngine;
using System.Collections;
using Holoville.HOTween;
using Holoville.HOTween.Core;

public class SceneLoadingPanel : MonoBehaviour
{
    public SpriteRenderer loadingMask;
    public GameObject content;
    bool isLoading = false;

    public void Show(Action onMask,Action onDone=null)
    {
        // A call made while a fade is running is dropped, so its callbacks never run.
        if(isLoading)return;

        StartCoroutine(ShowSceneLoading(onMask,onDone));
    }

    IEnumerator ShowSceneLoading(Action onMask,Action onDone=null)
    {
        isLoading = true;
    
        content.SetActive(true);

        HOTween.To(loadingMask,0.6f,"color",new Color(0,0,0,1),false,EaseType.EaseOutSine,0);

        yield return new WaitForSeconds(1.5f);
        
        if(onMask!=null)onMask();
        
        HOTween.To(loadingMask,1.5f,"color",new Color(0,0,0,0),false,EaseType.EaseOutSine,0);

        // onDone fires 0.5 s into the 1.5 s fade-out, and the content is switched off at that same
        // moment.
        yield return new WaitForSeconds(0.5f);

        if(onDone!=null)onDone();

        content.SetActive(false);
        isLoading = false;
    }

}
