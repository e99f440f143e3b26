/*
 * Name-entry panel shown before the tutorial. It fills the input with a random name from a
 * language-specific list and saves the typed name on confirm. It then starts the guided first
 * dungeon behind the scene-loading fade.
 */
using System;
using UnityEngine;

public class SetNamePanel : Panel
{
    public string nameStr;
    public tk2dUITextInput_modified txtInput;
    
    public SceneLoadingPanel sceneLoadingPanel;
    public GameObject menuRoot;
    public GameObject dungeonRoot;
    public GameObject clickToNextScene;

    string fileName;

    /// <summary>
    /// Loaded once from streaming files, the Chinese list for Chinese and the English one
    /// otherwise, then split into one entry per line and cached in _playerNames.
    /// </summary>
    string[] playerNames
    {
        get {
            if(_playerNames==null)
            {
                fileName = (Language.sl == SystemLanguage.Chinese) ?
                            "PlayerNames_cn.txt" : "PlayerNames_en.txt";
                string content = FileUtils.getInstance().readStreamingFile(fileName);
                _playerNames = content.Split(new char[]{'\n'});

            }
            return _playerNames;
        }
    }

    string[] _playerNames;

    public override void Show ()
    {
        base.Show();

        RandName();
    }

    void RandName()
    {
        // The upper bound is exclusive, so the index runs from 0 to Length - 1.
        int index = UnityEngine.Random.Range(0,playerNames.Length);
        print(string.Format("RandName index:{0} total:{1} name:{2}",index,playerNames.Length,playerNames[index]));
        txtInput.Text = playerNames[index];
    }

    public void SaveName()
    {
        UserData.Instance.ChangeName(txtInput.Text);
    }

    public void GuideSetNameConfirm()
    {
        // The name is saved only while the panel is open, but the guide starts either way.
        if(IsOpen)
        {
            SaveName();
        }
        StartGuide();
    }

    public void StartGuide()
    {

        // Runs under the black mask: swaps the menu for the dungeon and enters it with a fixed
        // team. The second callback hides this panel once the fade-out is under way.
        sceneLoadingPanel.Show(() => {
            menuRoot.SetActive(false);
            dungeonRoot.SetActive(true);
            var guideHeroes = new HeroInfo[]{
                HeroInfo.CreateHero(505,5,0,18),
                HeroInfo.CreateHero(202,2,0,17),
                HeroInfo.CreateHero(101,3,0,15),
                HeroInfo.CreateHero(501,3,0,15),
                HeroInfo.CreateHero(103,3,0,15),
                HeroInfo.CreateHero(301,2,0,15),
            };
            var sceneInfo = SceneInfo.GetInfo(1);
            sceneInfo.difficulty = 1;
            var dungeonInfo = DungeonInfo.GetDungeonInfo(1);
            Dungeon.Instance.EnterDungeonFromGuide(guideHeroes,dungeonInfo);
        },() => {
            Hide();
            clickToNextScene.SetActive(false);
        });

    }
}
