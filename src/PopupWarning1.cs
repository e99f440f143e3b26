/*
 * Shows a short warning that scales up at defaultPos over 0.5s and, after 1s, slides to targetPos.
 * Text containing "star" is cut before its first "star", and a star sprite is placed just right of
 * the remaining text.
 */
using UnityEngine;
using System.Collections;
using Holoville.HOTween;

public class PopupWarning1 : Singleton<PopupWarning1> {

    public string text;
    public Transform content;
    public SpriteRenderer star;
    public TextMesh tm;
    public Vector3 defaultPos;
    public Vector3 targetPos;

    public void Show(){
        if(text.Contains("star")){
            tm.text = text.Remove(text.IndexOf("star"));
            star.gameObject.SetActive(true);
            star.transform.localPosition = new Vector3(
                tm.transform.localPosition.x + tm.renderer.bounds.size.x / 2f + 0.13f,
                tm.transform.localPosition.y, 0);
        }else{
            tm.text = text;
            star.gameObject.SetActive(false);
        }
        // Cancels a slide pending from an earlier call and its running tweens, so each call restarts
        // from defaultPos at zero scale.
        StopAllCoroutines();
        HOTween.Kill(content);
        content.localPosition = defaultPos;
        content.localScale = Vector3.zero;
        HOTween.To(content, 0.5f, new TweenParms().Prop("localScale", Vector3.one));
        StartCoroutine(ShowNext());
    }

    IEnumerator ShowNext(){
        yield return new WaitForSeconds(1);
        HOTween.To(content, 0.5f, new TweenParms().Prop("localPosition", targetPos));
    }
}
