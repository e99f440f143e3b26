/*
 * An icon slot: draws its slotInfo (icon, background, frame, stars, amount, level, job flag and
 * the locked and can-add marks); an empty slot draws nothing but its background.
 */
using UnityEngine;

public class SlotItem : MonoBehaviour
{
    /// <summary>
    /// Starts empty, so a Show before any info is given draws only the background, which keeps
    /// whatever sprite it already had.
    /// </summary>
    public SlotInfo slotInfo = new SlotInfo { empty = true };

    public SpriteRenderer icon;
    public SpriteRenderer bg;
    public SpriteRenderer frame;
    public SpriteRenderer jobFlag;
    public GameObject[] stars;
    public TextMesh amountTxt;
    public TextMesh amountShadowTxt;
    public TextMesh levelTxt;
    public GameObject lockMark;
    public GameObject addMark;

    /// <summary>
    /// The amount text's place and size are taken on the first ShowAmount, so each config's offset
    /// and scale start from them and never build on an earlier config.
    /// </summary>
    private Vector3 amountPos;
    private Vector3 amountScale;
    private bool amountDefaultsKept;

    public void Show()
    {
        bool full = !slotInfo.empty;
        icon.gameObject.SetActive(full);
        frame.gameObject.SetActive(full && slotInfo.showFrame);
        jobFlag.gameObject.SetActive(full && slotInfo.jobImage != string.Empty);
        lockMark.SetActive(full && slotInfo.locked);
        addMark.SetActive(full && slotInfo.canAdd);
        // Star i is lit when i < star: a star of 3 with five star objects lights the first three,
        // and stars beyond the array are not drawn.
        for (int i = 0; i < stars.Length; i++)
        {
            stars[i].SetActive(full && i < slotInfo.star);
        }
        // Sprites load only for a full slot, so an empty slot keeps its previous background
        // sprite.
        if (full)
        {
            icon.sprite = SpriteFactory.GetSpriteByName(slotInfo.icon);
            bg.sprite = SpriteFactory.GetSpriteByName(slotInfo.bgImage);
            frame.sprite = SpriteFactory.GetSpriteByName(slotInfo.frameImage);
            jobFlag.sprite = SpriteFactory.GetSpriteByName(slotInfo.jobImage);
        }
        levelTxt.text = full ? slotInfo.levelText : string.Empty;
        ShowAmount(full ? slotInfo.amountText : string.Empty);
    }

    public void Show(SlotInfo info, string sortingLayer = null, bool includeInactive = false)
    {
        slotInfo = info;
        Show();
        // The layer is set after Show has turned parts on or off; without includeInactive the
        // hidden parts keep their old layer.
        if (sortingLayer != null)
        {
            SetSortingLayer(sortingLayer, includeInactive);
        }
    }

    public void Show(SlotInfo info, float scale)
    {
        // The scale is set before drawing, so the slot never appears at its old size.
        slotInfo = info;
        SetScale(scale);
        Show();
    }

    public void ClearInfo()
    {
        slotInfo = new SlotInfo { empty = true };
    }

    public void SetSortingLayer(string layer, bool includeInactive = false)
    {
        foreach (Renderer r in GetComponentsInChildren<Renderer>(includeInactive))
        {
            r.sortingLayerName = layer;
        }
    }

    public void SetScale(float s)
    {
        transform.localScale = new Vector3(s, s, 1);
    }

    private void ShowAmount(string text)
    {
        if (!amountDefaultsKept)
        {
            amountPos = amountTxt.transform.localPosition;
            amountScale = amountTxt.transform.localScale;
            amountDefaultsKept = true;
        }
        AmountConfig cfg = slotInfo.amountConfig;
        amountTxt.text = text;
        amountShadowTxt.text = text;
        // The shadow text gets the text even while it is hidden.
        amountShadowTxt.gameObject.SetActive(cfg != null && cfg.shadow && text != string.Empty);
        amountTxt.color = cfg == null ? Color.white : (Color)GameData.gameConfig.colorMap[cfg.amountColor];
        // Negative values keep the slot's own place and size for the text.
        amountTxt.transform.localPosition = cfg != null && cfg.offset >= 0 ? amountPos + new Vector3(0, -cfg.offset, 0) : amountPos;
        // A scale of 0.8 sets all three axes to 0.8.
        amountTxt.transform.localScale = cfg != null && cfg.scale >= 0 ? Vector3.one * cfg.scale : amountScale;
    }
}
