/*
 * What one effect handler dealt to one target: physical and magic damage, after the target's
 * crits, defence and shields.
 */
public class AttackResult
{
    public float damage;
    public float magicDamage;
}
