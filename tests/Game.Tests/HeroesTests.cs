/*
 * Covers the hero screens through the scene, then the hero, skill, equipment and item rules by
 * direct calls. WithHeroes gives every test the same player. OpenDetail opens the hero list and a
 * detail card, and sub-panels such as Evolve or PowerUp are opened by messages to
 * subPanelController, acting on the hero that detail shows. Box reads the message box that
 * refusals and confirmations share, and button 0 confirms or closes it. Item ids passed to Give
 * and Bag also hold a hero's spirits: item 103 is hero 103's.
 */
using System.Linq;
using Xunit;
using static Helpers;

// The hero screens (list, detail, team, evolve, power-up, sacrifice, second class, skills,
// equipment, gallery) run through the scene, and the rules under them.
[Collection("Engine")]
public class HeroesTests
{
    /// <summary>
    /// A new player with heroes 101 (3 stars, level 12), 202 (2 stars, level 20) and 103
    /// (3 stars, level 5); 101 and 202 in the team.
    /// </summary>
    static UserData WithHeroes()
    {
        UserData user = NewPlayer();
        user.AddHero(HeroInfo.CreateHero(101, 3, 0, 12), false);
        user.AddHero(HeroInfo.CreateHero(202, 2, 0, 20), false);
        user.AddHero(HeroInfo.CreateHero(103, 3, 0, 5), false);
        // heroDatas[0] and [1] are 101 and 202 in the order added, put in team seats 0 and 1; 103
        // stays out of the team.
        user.teamSet.SetHero(0, user.heroDatas[0]);
        user.teamSet.SetHero(1, user.heroDatas[1]);
        return user;
    }

    static HeroInfo Hero(int heroId)
    {
        // Looks the hero up again on each call, so a check after an action reads what heroInfos
        // holds then.
        return UserData.Instance.heroInfos.First(h => h.Id == heroId);
    }

    /// <summary>
    /// Home, the hero list, and the detail of the hero at that place in the list (star order:
    /// 101, 103, 202).
    /// </summary>
    static string OpenDetail(int place)
    {
        Run("send Menu/Home OnHeroPress");
        // Tapping the list cell opens the detail; place is the cell's index in HeroPanel's grid.
        Run("tap " + Cell("HeroPanel", place));
        return Run("show Menu/HeroDetail");
    }

    static string Box()
    {
        return Run("show BFMessageBox");
    }

    [Fact]
    public void HeroListDetailSlotsAndBack()
    {
        UserData user = WithHeroes();
        Run("send Menu/Home OnHeroPress");
        string list = Run("show Menu/HeroPanel/content/gw0");
        // Alan, Bran and Cedric must appear in that order, the star order of the list.
        Assert.True(list.IndexOf("\"Alan\"") < list.IndexOf("\"Bran\"") && list.IndexOf("\"Bran\"") < list.IndexOf("\"Cedric\""));
        // Empty cards fill the list up to cardStock, so three heroes leave cardStock - 3.
        // Splitting on the marker gives one piece more than the count.
        Assert.Equal(user.cardStock - 3, list.Split("cardEmpty(Clone)").Length - 1);

        string detail = OpenDetail(1);
        Assert.Contains("tm_name \"Bran\"", detail);
        Assert.Contains("tm_job \"Warrior\"", detail);
        Assert.Contains("tm_hp \"464", detail);
        // AddToTeam opens team management, and its Back returns to the hero screen titled Heroes.
        Run("send Menu/HeroPanel AddToTeam");
        Run("send Menu/TeamManage Back");
        Assert.Contains("titleTxt \"Heroes\"", Run("show Title"));

        int stock = user.cardStock;
        // 15 gems buy +6 slots once for 10, leaving 5. The second try finds too few gems, and the
        // stock stays as it was.
        user.diamond = 15;
        Run("send Menu/HeroPanel AddCardStock");
        Run("send BFMessageBox OnBtn0Press");
        Assert.Equal(stock + 6, user.cardStock);
        Assert.Equal(5, user.diamond);
        Assert.Contains("hero slots +6", Box());
        Run("send BFMessageBox OnBtn0Press");
        Run("send Menu/HeroPanel AddCardStock");
        Run("send BFMessageBox OnBtn0Press");
        Assert.Equal(stock + 6, user.cardStock);
        Assert.Contains("Not Enough Gem", Box());

        Run("tap Menu/HeroDetail/content/close");
        Assert.False(Commands.Find("Menu/HeroDetail").GetComponent<HeroDetail>().IsOpen);
        Run("send Menu/HeroPanel Back");
        Assert.True(Commands.Find("Menu/Home").GetComponent<Home>().IsOpen);
    }

    [Fact]
    public void ChosenHeroJoinsTheTeam()
    {
        UserData user = WithHeroes();
        Run("send Menu/Home OnTeamPress");
        // Pressing team seat 0 opens ChoseHero with heroes in use marked ahead of Bran. Cell 0
        // opens a detail that is closed again. Cell 1 is picked and confirmed: 103 takes seat 0
        // and 101 leaves the team.
        Run("send Menu/TeamManage OnSeatPress Menu/TeamManage/content/heroItems0");
        string list = Run("show Menu/ChoseHero/content/gw0");
        Assert.Contains("inUse", list.Substring(0, list.IndexOf("\"Bran\"")));
        Run("tap " + Cell("ChoseHero", 0));
        Run("tap Menu/HeroDetail/content/close");
        Assert.False(Commands.Find("Menu/HeroDetail").GetComponent<HeroDetail>().IsOpen);
        Run("tap " + Cell("ChoseHero", 1));
        Run("send Menu/ChoseHero AddConfirm");
        Assert.Equal(103, user.teamSet.heroDatas[0].heroData.heroId);
        Assert.True(Hero(103).isEquiped);
        Assert.False(Hero(101).isEquiped);
        Run("send Menu/TeamFormation Show");
        Assert.Contains("tm_name \"Front Row\"", Run("show Menu/TeamFormation"));
    }

    [Fact]
    public void EvolveSpendsSpiritPieces()
    {
        UserData user = WithHeroes();
        user.level = 12;
        // 20 spirits are refused. With 10 more, 30 take hero 103 from 3 to 4 stars and leave none;
        // skill slot 1 unlocks, and ownedHerosMap records 103 at 4 stars.
        Give(103, 20);
        OpenDetail(1);
        Run("send Menu/HeroPanel/content/subPanelController EvolveOpen");
        Assert.Contains("Evolve to 4 star", Run("show Menu/Evolve"));
        Run("send Menu/Evolve EvolveConfirm");
        Assert.Contains("Not enough spirits", Box());
        Assert.Equal(3, Hero(103).star);
        Give(103, 10);
        Run("send Menu/Evolve EvolveConfirm");
        Assert.Equal(4, Hero(103).star);
        Assert.Equal(0, Bag(103));
        Assert.False(Hero(103).skillInfos[1].isLock);
        Assert.Contains("template1", Run("show Menu/HeroDetail/content/gw0"));
        Assert.True(user.ownedHerosMap.Contains(103, 4));
        // Once the effect is tapped away, the card light's endless turn stops with the panel.
        Run("wait 8");
        Run("press 0 0");
        Run("release 0 0");
        Run("wait 1");
        UnityEngine.Transform light = Commands.Find("Menu/Evolve").GetComponent<Evolve>().cardLight;
        // Two readings of cardLight one second apart must match, so its turning has stopped.
        float turn = light.rotation.eulerAngles.z;
        Run("wait 1");
        Assert.Equal(turn, light.rotation.eulerAngles.z);
    }

    [Fact]
    public void PowerUpNeedsFullEquipment()
    {
        WithHeroes();
        OpenDetail(1);
        Run("send Menu/HeroPanel/content/subPanelController PowerUpOpen");
        // Power-up shows 0/2 and is refused while any equipment is below max power. Six item 1001
        // and AddPower until isMaxPower fill them. Then hero power is 1, and each equipment moves
        // to star 2 with power back at 0.
        Assert.Contains("\"0/2\"", Run("show Menu/PowerUp"));
        Run("send Menu/PowerUp confirm");
        Assert.Contains("Equipments are not at full power", Box());
        Assert.Equal(0, Hero(103).power);
        Give(1001, 6);
        foreach (EquipmentInfo e in Hero(103).equipments)
        {
            e.Refresh();
            while (!e.isMaxPower)
                e.AddPower(Hero(103));
        }
        Run("send Menu/PowerUp confirm");
        Assert.Equal(1, Hero(103).power);
        Assert.All(Hero(103).equipments, e => Assert.Equal(2, e.star));
        Assert.Equal(0, Hero(103).equipments[0].power);
        Assert.Contains("value \"" + Hero(103).bonusProperties[0].value + "\"", Run("show Menu/PowerUp/content/gw1"));
    }

    [Fact]
    public void SacrificeRemovesTheHeroForItsSpirits()
    {
        UserData user = WithHeroes();
        OpenDetail(1);
        Run("send Menu/HeroPanel/content/subPanelController SacrificeOpen");
        Run("send Menu/SacrificePanel Confirm");
        Run("send BFMessageBox OnBtn0Press");
        // 103 is outside the team, so it can be sacrificed: it leaves heroDatas and gives 30
        // spirits.
        Assert.DoesNotContain(user.heroDatas, d => d.heroId == 103);
        Assert.Equal(30, Bag(103));
        // The caption's pop keeps its depth scale.
        UnityEngine.Transform caption = Commands.Find("Menu/SacrificePanel").GetComponent<SacrificePanel>().effeText;
        // Waits for the caption's pop to scale x past 1.1, then checks that z stays 1.
        WaitUntil(() => caption.localScale.x > 1.1f, 6);
        Assert.Equal(1, caption.localScale.z);
    }

    [Fact]
    public void SecondClassSpendsTheChosenMaterial()
    {
        UserData user = WithHeroes();
        user.level = 12;
        OpenDetail(1);
        Run("send Menu/HeroPanel/content/subPanelController SecClassOpen");
        string panel = Run("show Menu/SecClass");
        // No fitting material is owned at first, so AddMaterial shows a not-enough box.
        Assert.Contains("\"Needs a Knight hero\"", panel);
        Assert.Contains("\"Unlock\"", panel);
        Run("send Menu/SecClass AddMaterial");
        Assert.Contains("Not enough material", Box());
        Run("send BFMessageBox OnBtn0Press");

        // A 1-star 202 becomes the one choice. After the upgrade the count is back to 3 heroes, so
        // the material hero is spent, and slot 2 of secJobLevels is at 1.
        user.AddHero(HeroInfo.CreateHero(202, 1, 0, 1), false);
        Run("send Menu/SecClass AddMaterial");
        Run("tap " + Cell("ChoseHero", 0));
        Run("send Menu/SecClass UpgradeClass");
        Run("send BFMessageBox OnBtn0Press");
        Assert.Equal(3, user.heroDatas.Count);
        Assert.Equal(1, Hero(103).data.secJobLevels[2]);
        // Skills [Power Strike, Toughness locked below 4 stars, Class Art]: three slots, the
        // locked one cleared.
        Run("wait 6");
        Run("press 0 0");
        Run("release 0 0");
        Run("wait 1");
        Assert.Matches(@"template2 .*\n +icon \[skill-13\]", Run("show Menu/HeroDetail/content/gw0"));
    }

    [Fact]
    public void SkillLevelRisesForGold()
    {
        UserData user = WithHeroes();
        user.level = 12;
        OpenDetail(1);
        Run("send Menu/HeroPanel/content/subPanelController SkillOpen");
        Run("wait 1");
        Assert.Contains("closeBtn", Run("show Menu/SkillsEnhance/content"));
        Assert.Contains("\"100\"", Run("show Menu/SkillsEnhance/content/skillItems0"));
        int money = user.money;
        // Level 1 → 2 takes the 100 shown. With 0 money the level stays at 2.
        Run("send Menu/SkillsEnhance/content/skillItems0 LevelUp");
        Assert.Equal(2, Hero(103).skillInfos[0].level);
        Assert.Equal(money - 100, user.money);
        Assert.Contains("\"LV.2\"", Run("show Menu/SkillsEnhance/content/skillItems0"));
        user.money = 0;
        Run("send Menu/SkillsEnhance/content/skillItems0 LevelUp");
        Assert.Equal(2, Hero(103).skillInfos[0].level);
    }

    [Fact]
    public void EquipmentPowerSpendsMaterials()
    {
        WithHeroes();
        Give(1001, 3);
        OpenDetail(1);
        float atk = Hero(103).atk;
        Run("send Menu/HeroPanel/content/subPanelController ItemsEnhanceOpen");
        // One AddPower uses one of the three item 1001 and raises atk by 1, to 3 decimal places.
        Run("send Menu/ItemsEnhance AddPower");
        Assert.Equal(1, Hero(103).equipments[0].power);
        Assert.Equal(2, Bag(1001));
        Assert.Equal(atk + 1, Hero(103).atk, 3);
    }

    [Fact]
    public void GalleryShowsOwnedHeroesAndLocksTheRest()
    {
        WithHeroes();
        Run("send Menu/GalleryPanel Show");
        // 3 of 35 heroes owned; tapping a card for a hero not owned opens the box.
        Assert.Contains("(3/35)", Run("show Menu/GalleryPanel/content/collectProgress"));
        Run("tap Menu/GalleryPanel/content/galleryControllers1/content/gw0/grid/template1");
        Assert.Contains("You don't own this hero", Box());
    }

    [Fact]
    public void SortOrdersFollowStarLevelAndJob()
    {
        UserData user = WithHeroes();
        // Star and job orders give 101, 103, 202. Level order goes down by level: 202 at 20, 101
        // at 12, 103 at 5.
        Assert.Equal(new[] { 101, 103, 202 }, user.GetHeroList(SideMenu.SortType.star).Select(h => h.Id));
        Assert.Equal(new[] { 202, 101, 103 }, user.GetHeroList(SideMenu.SortType.level).Select(h => h.Id));
        Assert.Equal(new[] { 101, 103, 202 }, user.GetHeroList(SideMenu.SortType.job).Select(h => h.Id));
    }

    [Fact]
    public void StatsComeFromTheRowsAndTheEquipment()
    {
        WithHeroes();
        HeroInfo hero = HeroInfo.CreateHero(101, 1, 0, 3);
        // 320 + 30 × 2 levels, the amulet adds 2 × 5.
        Assert.Equal(390, hero.hp, 3);
        Assert.Equal(5, hero.crt, 3);
        Assert.Equal(0.95f, hero.acc, 3);
        // The detail text gives the 380 from the rows apart from the +10 from equipment. isElite
        // doubles the total, 390 → 780.
        Assert.StartsWith("380", hero.GetDetailPropertyText("hp"));
        Assert.Contains("+10", hero.GetDetailPropertyText("hp"));
        hero.isElite = true;
        Assert.Equal(780, hero.hp, 3);
    }

    [Fact]
    public void SkillTextCostAndTheLevelCap()
    {
        UserData user = WithHeroes();
        SkillInfo skill = SkillInfo.GetSkillInfo(11, 3);
        // Skill 11 at level 3 builds its text from its numbers and costs 300.
        Assert.Equal("Deals 150% attack + 25 damage.", skill.description);
        Assert.Equal(300, skill.cost);

        HeroInfo hero = Hero(103);
        int money = user.money;
        // The player level is not raised here, as it is in SkillLevelRisesForGold, and the
        // level-up is refused without taking money.
        hero.SkillLevelUp(0);
        Assert.Equal(1, hero.data.skillLevels[0]);
        Assert.Equal(money, user.money);
    }

    [Fact]
    public void EquipmentStatsAndMaterialsByStar()
    {
        WithHeroes();
        EquipmentInfo sword = EquipmentInfo.GetInfo(1, 1, 0, 2);
        // 10 atk, upgraded with one item 1001. The second call differs in its second and third
        // arguments and needs two items, with maxPower 4.
        Assert.Equal(10, sword.properties.Single(p => p.name == "atk").value, 3);
        Assert.Equal(1001, sword.upgradeMaterialItems[0].id);
        Assert.Equal(1, sword.upgradeMaterialItems[0].quantity);
        EquipmentInfo next = EquipmentInfo.GetInfo(1, 2, 3, 2);
        // 2 × (10 + 1 × 2) + 1 × 3 × 1.5
        Assert.Equal(28.5f, next.properties.Single(p => p.name == "atk").value, 3);
        Assert.Equal(2, next.upgradeMaterialItems[0].quantity);
        Assert.Equal(4, next.maxPower);
    }

    [Fact]
    public void ItemQuantitiesAreCappedAt999()
    {
        WithHeroes();
        // 1200 are held, but bagQuantity reports 999. Consuming 5 leaves 1195, so the cap is on
        // bagQuantity, not on the stored count. Item 1002 is not held and can't be consumed.
        Give(1001, 1200);
        ItemInfo need = ItemInfo.CreateItem(1001, 5);
        Assert.Equal(999, need.bagQuantity);
        Assert.True(need.canConsume);
        Assert.True(need.Consume(false));
        Assert.Equal(1195, Bag(1001));
        Assert.False(ItemInfo.CreateItem(1002, 1).canConsume);
    }

    [Fact]
    public void EvolveStopsAtTheTopStar()
    {
        WithHeroes();
        HeroInfo hero = Hero(103);
        Give(103, 30);
        // star is forced to 6 through data. Even with 30 spirits, Evolve returns false with
        // evolvemax and the star stays.
        hero.data.star = 6;
        Assert.True(hero.isMaxStar);
        EvolveInfo top = hero.GetEvolveInfo();
        Assert.False(top.Evolve());
        Assert.Equal("evolvemax", top.evolveFailStr);
        Assert.Equal(6, hero.star);
    }

    [Fact]
    public void SacrificeRefusesTeamHeroes()
    {
        UserData user = WithHeroes();
        // 101 is in the team, so Sacrifice returns false, no hero leaves and no spirits are given.
        SacrificeInfo inTeam = Hero(101).sacrificeInfo;
        Assert.False(inTeam.Sacrifice());
        Assert.Equal(3, user.heroDatas.Count);
        Assert.Equal(0, Bag(101));
    }
}
