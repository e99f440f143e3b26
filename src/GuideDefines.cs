/*
 * The tutorial steps that the screens reach. The new-game guide is the first dungeon, where the
 * start button only appears through pClickStart; it ends on the dungeon's settle screen. Then the
 * summon guide (the home screen points at summoning; a summon finishes it) and the team format
 * guide (from the summon result to adding the new hero to the team) follow. pHomeEnable belongs
 * to whichever guide registered it last.
 */
public static class GuideDefines
{
    public const string NewGameGuide = "NewGameGuide";
    public const string SummonGuide = "SummonGuide";
    public const string TeamFormatGuide = "TeamFormatGuide";

    public static GuideStep pClickStart = new GuideStep
    {
        guide = NewGameGuide,
        hint = "Guide Switch Hero",
        onApply = go =>
        {
            BattlePrepareController prepare = go.GetComponent<BattlePrepareController>();
            prepare.btnStart.gameObject.SetActive(true);
            if (Dungeon.Instance.round == 0)
            {
                prepare.switchHeroPage.ShowHint(Language.GetString(pClickStart.hint));
            }
        }
    };

    public static GuideStep pHomeEnable = new GuideStep();

    public static GuideStep pMessageBox = new GuideStep
    {
        guide = TeamFormatGuide,
        requires = SummonGuide,
        hint = "Guide New Hero"
    };

    public static GuideStep pCloseSummonGuide = new GuideStep
    {
        guide = TeamFormatGuide,
        requires = SummonGuide,
        hint = "Guide Go Team"
    };

    public static GuideStep ShowExitTeam = new GuideStep
    {
        guide = TeamFormatGuide,
        requires = SummonGuide,
        hint = "Guide Exit Team",
        completes = true
    };
}
