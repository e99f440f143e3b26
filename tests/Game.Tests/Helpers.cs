using System;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using Model;
using Xunit;

// What every test class does: its own save folder, host commands, a new or relaunched player.
static class Helpers
{
    [ModuleInitializer]
    internal static void OwnSaveFolder()
    {
        Environment.SetEnvironmentVariable("GAME_SAVE_DIR", Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N")));
    }

    public static string Run(string line)
    {
        StringWriter output = new StringWriter();
        Commands.Run(line, output);
        return output.ToString();
    }

    // A first launch: no save, no player in memory.
    public static UserData NewPlayer()
    {
        File.Delete(Path.Combine(UnityEngine.Application.persistentDataPath, "userdata.json"));
        Relaunch();
        return UserData.Instance;
    }

    // A later launch: the player is read again from the save.
    public static void Relaunch()
    {
        typeof(UserData).GetField("_instance", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
        Scene.Build();
    }

    public static void WaitUntil(Func<bool> done, float seconds)
    {
        for (int i = 0; i < seconds * 30 && !done(); i++)
        {
            Scene.Frame();
        }
        Assert.True(done());
    }

    public static string Cell(string panel, int i)
    {
        return "Menu/" + panel + "/content/gw0/grid/template" + i;
    }

    public static int Bag(int itemId)
    {
        UserData.ItemData d = UserData.Instance.GetItem(itemId);
        return d == null ? 0 : d.quantity;
    }

    public static void Give(int itemId, int quantity)
    {
        UserData.ItemManager.AddItem(ItemInfo.CreateItem(itemId, quantity), false);
    }

    // A battle board: every seat holds a level-1 hero 101 with 100 hp, no crits, no defence.
    public static Hero[] Board12()
    {
        NewPlayer();
        Commands.Find("Dungeon").SetActive(true);
        Hero[] heros = Board.Instance.heros;
        for (int i = 0; i < 12; i++)
        {
            heros[i].seat = i;
            heros[i].CreateHero(HeroInfo.CreateHero(101, 1, 0, 1));
            Set(heros[i], 100, 0, 0, 0);
        }
        return heros;
    }

    public static void Set(Hero h, float hp, float def, float res, float crt)
    {
        h.hpMax = new PropertyFloat(hp);
        h.hp = hp;
        h.def = new PropertyFloat(def);
        h.res = new PropertyFloat(res);
        h.crt = new PropertyFloat(crt);
    }
}
