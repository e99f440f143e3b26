/*
 * Which screen opened the team screen, and so where its Back returns.
 */
public enum TeamTarget
{
	home,
	heroPanel
}
