/*
 * Direction of a panel's move-in/out effect.
 */
public enum InOutType
{
    moveIn,
    moveOut,
}
