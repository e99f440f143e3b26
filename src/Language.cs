/*
 * Switches all player-visible text between English and Chinese based on UserData.LANGUEGE. A
 * switch rebuilds the STRINGS key-to-text table from the language rows and copies the matching
 * name and description columns into the shared rows in GameData.data. It then sets the image name
 * suffix and rebuilds every item's drop-source text in the new language. GetString and
 * GetImageString serve lookups from that state, so they reflect whichever language was applied
 * last.
 */
using System;
using System.Collections.Generic;
using Model;
using UnityEngine;

public static class Language {
    public static Dictionary<string, string> STRINGS;
    public static SystemLanguage sl;
    public static string imageSuffix;
    public static int autoFixStringNum;

    public static void RefreshLanguege() {
        // Does no work when the language is unchanged. On each real switch STRINGS is replaced
        // rather than cleared.
        if (UserData.LANGUEGE == sl) {
            return;
        }
        sl = UserData.LANGUEGE;
        STRINGS = new Dictionary<string, string>();
        switch (sl) {
            // Every language other than SystemLanguage.Chinese takes the English columns and an
            // empty image suffix.
            default:
                autoFixStringNum = 35;
                imageSuffix = string.Empty;
                foreach (var desc in GameData.data.languegeCsvs.Values) {
                    // Indexer assignment lets a repeated stringName overwrite the earlier row
                    // instead of throwing.
                    STRINGS[desc.stringName] = desc.en;
                }
                foreach (var skill in GameData.data.skillCsvs.Values) {
                    // Name and description are overwritten on the shared rows, so any code that
                    // already holds the old strings keeps the old language.
                    skill.name = skill.nameEN;
                    skill.description = skill.descriptionEN;
                }
                foreach (var hero in GameData.data.heroCsvs.Values) {
                    hero.name = hero.nameEN;
                }
                foreach (var job in GameData.data.jobCsvs.Values) {
                    job.name = job.nameEN;
                }
                foreach (var item in GameData.data.itemCsvs.Values) {
                    item.name = item.nameEN;
                    item.description = item.descriptionEN;
                }
                foreach (var equipment in GameData.data.equipmentCsvs.Values) {
                    equipment.name = equipment.nameEN;
                }
                foreach (var dungeon in GameData.data.dungeonCsvs.Values) {
                    dungeon.name = dungeon.nameEN;
                }
                foreach (var scene in GameData.data.sceneCsvs.Values) {
                    scene.name = scene.nameEN;
                }
                foreach (var quest in GameData.data.questCsvs.Values) {
                    quest.name = quest.nameEN;
                    quest.description = quest.descriptionEN;
                }
                break;

            case SystemLanguage.Chinese:
                autoFixStringNum = 18;
                imageSuffix = "-cn";
                foreach (var desc in GameData.data.languegeCsvs.Values) {
                    STRINGS[desc.stringName] = desc.cn;
                }
                foreach (var skill in GameData.data.skillCsvs.Values) {
                    skill.name = skill.nameCN;
                    skill.description = skill.descriptionCN;
                }
                foreach (var hero in GameData.data.heroCsvs.Values) {
                    hero.name = hero.nameCN;
                }
                foreach (var job in GameData.data.jobCsvs.Values) {
                    job.name = job.nameCN;
                }
                foreach (var item in GameData.data.itemCsvs.Values) {
                    item.name = item.nameCN;
                    item.description = item.descriptionCN;
                }
                foreach (var equipment in GameData.data.equipmentCsvs.Values) {
                    equipment.name = equipment.nameCN;
                }
                foreach (var dungeon in GameData.data.dungeonCsvs.Values) {
                    dungeon.name = dungeon.nameCN;
                }
                foreach (var scene in GameData.data.sceneCsvs.Values) {
                    scene.name = scene.nameCN;
                }
                foreach (var quest in GameData.data.questCsvs.Values) {
                    quest.name = quest.nameCN;
                    quest.description = quest.descriptionCN;
                }
                break;
        }
        // Runs last, after the names are swapped, because the drop text embeds dungeon and scene
        // names.
        ItemCsvSourceDropFresh();
    }

    public static void ItemCsvSourceDropFresh() {
        // Placeholders are scene, dungeon number, difficulty, scene name and dungeon name. Scene
        // 3, no 5, difficulty 2 gives "3-5(Hard) <scene> - <dungeon>" at size 22 under the
        // heading.
        var pattern = GetString("Dropping From:") + "\n<size=22>{0}-{1}({2}) {3} - {4}</size>";
        // 1 is Normal, 2 is Hard, and any other value, 0 included, is Hell.
        System.Func<int, string> getDiffString = (diff) => {
            switch (diff) {
                case 1:
                    return GetString("Normal");
                case 2:
                    return GetString("Hard");
                default:
                    return GetString("Hell");
            }
        };
        System.Func<int, string> getSceneName = (id) => {
            // Throws KeyNotFoundException if the dungeon's scene id has no row.
            return GameData.data.sceneCsvs[id].name;
        };
        foreach (var item in GameData.data.itemCsvs.Values) {
            // GameData.AdjustData sets sourceDungeon. A value of 0 or less gets the fixed English
            // fallback, which is never translated.
            if (item.sourceDungeon > 0) {
                var desc = GameData.data.dungeonCsvs[item.sourceDungeon];
                item.sourceDrop = string.Format(pattern, desc.scene, desc.no, getDiffString(desc.difficulty), getSceneName(desc.scene), desc.name);
            }
            else {
                item.sourceDrop = "Has no drop source yet!\nWaiting for dungeon.csv updating!";
            }
        }
    }

    public static string GetString(string keyword) {
        string value;
        if (STRINGS.TryGetValue(keyword, out value)) {
            // Table text stores line breaks as a literal backslash-n, which is turned into a real
            // newline here.
            return value.Replace("\\n", "\n");
        }
        // A missing key logs a warning and returns the key itself, so the raw key shows on screen.
        // STRINGS must already have been built by a language switch.
        Debug.LogWarning("Invalid Languege Text Keyword: " + keyword);
        return keyword;
    }

    public static string GetImageString(string keyword) {
        // "btn-start" becomes "btn-start-cn" in Chinese and stays unchanged otherwise.
        return keyword + imageSuffix;
    }
}
