// Stand-in for 2D Toolkit: a pressable UI item. A click (SimulateClick, which the host calls for a
// tap) raises OnClick and sends SendMessageOnClickMethodName to sendMessageTarget with the item.
using UnityEngine;

public class tk2dUIItem : MonoBehaviour
{
    public GameObject sendMessageTarget = null;
    public string SendMessageOnClickMethodName = "";

    public event System.Action OnClick;

    public void SimulateClick()
    {
        if (OnClick != null) OnClick();
        if (sendMessageTarget != null && SendMessageOnClickMethodName.Length > 0)
            sendMessageTarget.SendMessage(SendMessageOnClickMethodName, this, SendMessageOptions.RequireReceiver);
    }
}
