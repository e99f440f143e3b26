/*
 * Positions a tooltip next to a bound transform on a UI canvas. Bind must be called first with the
 * text, target and side; Show then places the background at the target's canvas position. When the
 * text would cross the canvas edge, it wraps at a fixed width.
 */
using UnityEngine;
using UnityEngine.UI;

public class PopupText : Panel {

    const int PIX2UNIT = 100;
    const int LIMITEDWIDTH = 300;
    
    const float MARGIN_X = 30f;
    const float MARGIN_Y = 30f;

    string text;
    Transform bindTarget;
    bool anchorLeft;

    public Text tm;
    public Image bg;
    public Canvas canvas;

    /// <summary>
    /// Found in the scene on first access and cached afterwards.
    /// </summary>
    static PopupText _instance;
    public static PopupText instance{
        get{
            if(_instance == null){
                _instance = FindObjectOfType<PopupText>();
            }
            return _instance;
        }
    }
    
    LayoutElement _textLE;
    LayoutElement textLE{
        get{
            if(_textLE == null){
                _textLE = tm.GetComponent<LayoutElement>();
            }
            return _textLE;
        }
    }

    RectTransform canvasRT{
        get{
            return canvas.GetComponent<RectTransform>() ;
        }
    }

    RectTransform bgRT{
        get{
            return bg.GetComponent<RectTransform>();
        }
    }

    public void Bind(string text, Transform parent, bool anchorLeft){
        this.text = text;
        this.anchorLeft = anchorLeft;
        
        bindTarget = parent;
    }
    
    public override void Show () {

        if(string.IsNullOrEmpty(text)){
            content.SetActive(false);
            Debug.Log("text empty!");
            return;
        }
        content.SetActive(true);
        tm.text = text;
        
        // Converts the target's world position into the canvas's local space, which IsOutOfBound
        // and the background position both use.
        Vector3 bindTargetCanvasPos = canvasRT.InverseTransformPoint(bindTarget.position);
        // Enabling the LayoutElement with a preferred width of 300 forces wrapping. Disabling it
        // lets the text keep its natural width.
        if(IsOutOfBound(bindTargetCanvasPos, tm.preferredWidth)){
            textLE.enabled = true;
            textLE.preferredWidth = LIMITEDWIDTH;
            CalcTxtLayout();
        }else{
            textLE.enabled = false;
        }
        
        // A left anchor uses a top-left pivot so the box grows right and down; otherwise a
        // bottom-right pivot makes it grow left and up.
        if(anchorLeft){
            bgRT.pivot = new Vector2(0,1);
        }else{
            bgRT.pivot = new Vector2(1,0);
        }
        bgRT.transform.localPosition = bindTargetCanvasPos;
    }

    void CalcTxtLayout(){
        textLE.CalculateLayoutInputHorizontal();
        textLE.CalculateLayoutInputVertical();
    }

    /// <summary>
    /// Example: anchorLeft, target x 400 and text width 200 give 200 + 15 + 10 = 225, and 400 + 225
    /// = 625 &gt; 568, so the text wraps.
    /// </summary>
    bool IsOutOfBound(Vector3 bindTarget, float txtWid){
        float halfCanvasWid = 568f;
        float halfBgWid = txtWid+ MARGIN_X/2 + 10;

        if(anchorLeft){
            return bindTarget.x + halfBgWid > halfCanvasWid;
        }else{
            return bindTarget.x - halfBgWid < -halfCanvasWid;
        }
    }
}
