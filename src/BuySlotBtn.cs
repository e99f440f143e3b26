/*
 * On each enable, labels the slot-purchase button: six slots, cost 10.
 */
using UnityEngine;
public class BuySlotBtn : MonoBehaviour
{
    public TextMesh productTxt;
    public TextMesh costTxt;
    
    void OnEnable()
    {
        productTxt.text = string.Format(Language.GetString("{0} Slot"), 6);
        costTxt.text = 10.ToString();
    }
}
