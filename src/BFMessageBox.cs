/*
 * The game's message box. Show draws info with one centre button (btnX1) or two (btnX2),
 * places the fixed content when asked, and runs startAction when asked. The confirm button
 * (btn0 or the centre one) closes the box and then runs action when the type has customAction;
 * btn1 only closes it. Buttons reach OnBtn0Press, OnBtn1Press and OnBtnCenterPress by name.
 */
using UnityEngine;
using Model;
using System;

public class BFMessageBox : Panel
{
    public TextMesh titleTxt;
    public TextMesh contentTxt;
    public GameObject btn0;
    public GameObject btn1;
    public GameObject btnCenter;
    public TextMesh btn0Txt;
    public TextMesh btn1Txt;
    public TextMesh btnCenterTxt;
    public Transform fixedRoot;

    public BFMessageBoxInfo info;
    public Action action;
    public Action startAction;

    private Transform fixedContent;

    public void SetFixedContent(Transform t, Vector3 localPos)
    {
        if (fixedContent != null)
        {
            Destroy(fixedContent.gameObject);
        }
        fixedContent = t;
        t.parent = fixedRoot;
        t.localPosition = localPos;
    }

    public override void Show()
    {
        base.Show();
        bool one = Has(MessageBoxType.btnX1);
        titleTxt.text = Translate(info.title);
        contentTxt.text = Translate(info.content);
        contentTxt.gameObject.SetActive(!Has(MessageBoxType.fixedContent));
        btnCenter.SetActive(one);
        btn0.SetActive(!one);
        btn1.SetActive(!one);
        btnCenterTxt.text = Translate(info.btn0Text);
        // With replaceBtn0 the fixed content sits over the first button and stands in for its
        // label; the button still takes the tap.
        btn0Txt.gameObject.SetActive(!Has(MessageBoxType.replaceBtn0));
        btn0Txt.text = Translate(info.btn0Text);
        btn1Txt.text = Translate(info.btn1Text);
        if (fixedContent != null)
        {
            fixedContent.gameObject.SetActive(Has(MessageBoxType.fixedContent));
        }
        if (Has(MessageBoxType.customStartAction) && startAction != null)
        {
            startAction();
        }
    }

    public override void Hide()
    {
        base.Hide();
        if (fixedContent != null)
        {
            Destroy(fixedContent.gameObject);
            fixedContent = null;
        }
    }

    private bool Has(MessageBoxType flag)
    {
        return (info.type & flag) != 0;
    }

    private static string Translate(string text)
    {
        return string.IsNullOrEmpty(text) ? string.Empty : Language.GetString(text);
    }

    private void Confirm()
    {
        // Hidden first, so the action may show the box again with new info.
        bool runAction = Has(MessageBoxType.customAction);
        Hide();
        if (runAction && action != null)
        {
            action();
        }
    }

    void OnBtn0Press()
    {
        MasterAudio.PlaySound("se-btn-click");
        Confirm();
    }

    void OnBtnCenterPress()
    {
        MasterAudio.PlaySound("se-btn-click");
        Confirm();
    }

    void OnBtn1Press()
    {
        MasterAudio.PlaySound("se-btn-click");
        Hide();
    }
}
