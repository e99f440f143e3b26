/*
 * How a slot draws its amount: the prefix before the number ("X", "+"), the colour name (a key of
 * GameConfig.colorMap), a shadow under the text, whether an amount of 1 is drawn, and the text's
 * offset below the icon and scale (-1 keeps the slot's own).
 */
public class AmountConfig
{
    public string prefix;
    public string amountColor;
    public bool shadow;
    public bool showSingle;
    public float offset;
    public float scale;

    public static AmountConfig GetInfo(string prefix = "", string amountColor = "", bool shadow = false, bool showSingle = false, float offset = -1f, float scale = -1f)
    {
        return new AmountConfig { prefix = prefix, amountColor = amountColor, shadow = shadow, showSingle = showSingle, offset = offset, scale = scale };
    }
}
