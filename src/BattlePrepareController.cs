/*
 * Runs the preparation phase before each round. StartPrepare renumbers the seats and starts
 * ShowRoundStart, which lays out the round banner, brings heroes in, plays elite effects, and then
 * either enables dragging or starts the battle in auto mode. While the component is enabled and
 * auto mode is off, Update turns pointer input into pick-up, drag and drop: the held hero follows
 * the pointer, a marker shows the seat under it, and releasing over a seat swaps both board
 * entries and their transforms. Sorting layers are rebuilt after each pick-up and drop, and
 * EndPrepare turns all of this off when Battle starts playing.
 */
using Holoville.HOTween;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BattlePrepareController : Panel
{

    public Battle battle;
    public SettleController settleController;
    public LosePanel losePanel;
    public Board board;
    public SortingLayerManager layerManager;
    public HUD hud;
    public GuidePage switchHeroPage;

    /// <summary>
    /// Local position, under this controller, that dropValid returns to when no seat is hovered.
    /// </summary>
    public Vector3 dropValidDefalutPos;
    /// <summary>
    /// Marker moved onto the seat under a dragged hero.
    /// </summary>
    public Transform dropValid;
    public Transform roundRoot;
    public Transform leftField;
    public Transform rightField;
    public Transform btnStart;
    public GameObject title;
    public HeroPrepare[] heroPrepares;
    public TextMesh roundTxt;
    public TextMesh dunNameTxt;
    public Vector3 titlePos;
    public Vector3 startBtnPos;

    /// <summary>
    /// Rebuilt every round from the board's two sides; GetSideHeroes(false) fills the left list.
    /// </summary>
    List<HeroPrepare> leftPrepares = new List<HeroPrepare>();
    List<HeroPrepare> rightPrepares = new List<HeroPrepare>();

    /// <summary>
    /// Seat where the current drag began; set to -1 when the press or drop was not on a usable
    /// seat.
    /// </summary>
    private int originIndex;
    /// <summary>
    /// Last seat the marker was shown on; ClearDropValid uses it on release.
    /// </summary>
    private int validIndex;
    private bool pickup = false;
    private HeroPrepare pickedupHero;

    /// <summary>
    /// Looping pulse on the start button; killed before a new one is built, so only one runs.
    /// </summary>
    Sequence startBtnAnima;

    /// <summary>
    /// Pointer position at the held hero's last move; it is only repositioned when this changes.
    /// </summary>
    Vector3 lastMousePos;

    public void StartPrepare(int round)
    {
        // Enabling the component lets Update handle input again.
        enabled = true;
        content.SetActive(true);

        // Seat fields are rewritten to match array indices 0 to 11, so they stay consistent after
        // swaps from earlier rounds.
        for (int i = 0; i < Board.MAX_SEATS; i++)
        {
            board.heros[i].seat = i;
        }

        StartCoroutine(ShowRoundStart(round));

        //跟新层级
        UpdateLayers();
    }

    public void EndPrepare()
    {
        enabled = false;
        content.SetActive(false);

        foreach (HeroPrepare heroPrepare in heroPrepares)
        {
            heroPrepare.EndPrepare();
        }
    }

    private void EffePrepare(int round)
    {
        // In the guide's first round, auto mode is switched off and saved, so the player must
        // drag.
        if (Dungeon.Instance.IsFromGuide && round == 0)
        {
            UserData.Instance.isAuto = false;
            UserData.Save();
            btnStart.gameObject.SetActive(false);
        }

        // Banner, title and button are reset to their start positions each round, because the
        // tweens below move them relatively.
        roundRoot.localPosition = Vector3.zero;

        title.SetActive(false);

        title.transform.localPosition = titlePos;
        btnStart.gameObject.SetActive(false);
        btnStart.localPosition = startBtnPos;

        // round is zero-based, so round 0 shows 1/3.
        roundTxt.text = string.Format("{0}/{1}", round + 1, 3);
        dunNameTxt.text = Dungeon.Instance.dungeonInfo.name;

        //生成Prepare数组
        leftPrepares = new List<HeroPrepare>();
        rightPrepares = new List<HeroPrepare>();
        board.GetSideHeroes(false).ForEach(delegate(Hero h)
        {
            leftPrepares.Add(h.prepare);
        });
        board.GetSideHeroes(true).ForEach(delegate(Hero h)
        {
            rightPrepares.Add(h.prepare);
        });

        //设置背景图片
        if (round == 0)
        {
            hud.SetBackground(Dungeon.Instance.dungeonInfo.terrainDesc.background);

            //移动左侧英雄
            leftPrepares.ForEach(delegate(HeroPrepare h)
            {
                h.transform.parent.Translate(new Vector3(-7.25f, 0, 0));
            });
            // Each flag keeps the current tile for one battle only and is cleared after being
            // read; otherwise a random tile is chosen.
            if (settleController.isFightAgain)
            {
                //提示，是挑战成功后的再次挑战，不更换战场
                settleController.isFightAgain = false;
            }
            else if (losePanel.isReviveBattle)
            {
                //重新挑战，复活后的挑战，不更换战场
                losePanel.isReviveBattle = false;
            }
            else
            {
                //没有挑战过该战场
                hud.SetBattleTile(Dungeon.Instance.dungeonInfo.terrainDesc.tile[UnityEngine.Random.Range(0, Dungeon.Instance.dungeonInfo.terrainDesc.tile.Length)]);
            }
        }

        //显示每个Hero的血条
        leftPrepares.ForEach(delegate(HeroPrepare h)
        {
            h.ShowHP();
        });

        //显示每个Hero的血条
        rightPrepares.ForEach(delegate(HeroPrepare h)
        {
            h.ShowHP();
        });

        //移动右侧英雄
        rightPrepares.ForEach(delegate(HeroPrepare h)
        {
            // Right heroes are shifted every round, since the enemy side is new each round.
            h.transform.parent.Translate(new Vector3(7.25f, 0, 0));
        });
    }

    public IEnumerator ShowRoundStart(int round)
    {
        EffePrepare(round);
        // The tweens are relative: the banner's y scale grows by 1, then after 1.3 s shrinks by 1.
        HOTween.To(roundRoot, 0.3f, "localScale", new Vector3(0, 1f, 0), true, EaseType.EaseOutSine, 0);

        yield return new WaitForSeconds(1.3f);
        HOTween.To(roundRoot, 0.3f, "localScale", new Vector3(0, -1f, 0), true, EaseType.EaseOutSine, 0);

        int i = 0;
        //跳入场景
        if (round == 0)
        {
            leftPrepares.ForEach(delegate(HeroPrepare h)
            {
                h.ShowHero();
            });

            leftPrepares.ForEach(delegate(HeroPrepare h)
            {
                // The lambda captures i, so heroes enter 0.2 s apart in list order.
                h.ShowEnterBattle(0.2f * i);
                i++;
            });

        }

        i = 0;
        rightPrepares.ForEach(delegate(HeroPrepare h)
        {
            h.ShowEnterBattle(0.2f * i);
            i++;
        });

        // Waits 0.35 s per hero on the larger side being shown. For example, 4 left and 3 right on
        // round 0 gives 1.4 s.
        int max = round == 0 ? Mathf.Max(leftPrepares.Count, rightPrepares.Count) : rightPrepares.Count;
        yield return new WaitForSeconds(max * 0.35f);

        HeroPrepare elite = null;
        //检查Elite Bufff
        rightPrepares.ForEach(delegate(HeroPrepare h)
        {
            if (h.GetComponent<Hero>().isElite)
            {
                if (elite != null)
                {
                    StartCoroutine(elite.ShowElite());
                }
                elite = h;
            }
        });

        if (elite != null)
        {
            yield return StartCoroutine(elite.ShowElite());
        }

        hud.ShowHUD();

        if (round == 0)
        {
            // Idle animations are staggered by 0.2 s on the left and 0.25 s on the right.
            float delay = 0f;
            leftPrepares.ForEach(delegate(HeroPrepare h)
            {
                StartCoroutine(h.ShowIdle(delay));
                delay += 0.2f;
            });
        }

        {
            float delay = 0f;
            rightPrepares.ForEach(delegate(HeroPrepare h)
            {
                StartCoroutine(h.ShowIdle(delay));
                delay += 0.25f;
            });
        }

        // In manual mode, the title and dragging are enabled, and the start button too unless this
        // is the guide. In auto mode, battle starts directly.
        if (!UserData.Instance.isAuto)
        {
            title.SetActive(true);
            if (!Dungeon.Instance.IsFromGuide)
            {
                btnStart.gameObject.SetActive(true);
            }

            RefreshTitleAnima();
            RefreshStartBtnAnima();

            foreach (HeroPrepare heroPrepare in heroPrepares)
            {
                heroPrepare.StartPrepare();
            }
        }
        else
        {
            battle.Play();
        }
    }

    public void RefreshStartBtnAnima()
    {
        // Scale is reset first, so a sequence killed mid-pulse leaves no drift.
        btnStart.localScale = Vector3.one;

        if (startBtnAnima != null)
        {
            startBtnAnima.Kill();
        }

        // Loops forever: two pulses of ±0.04 scale, then a 0.5 pause, all scaled by
        // Time.timeScale.
        startBtnAnima = new Sequence(new SequenceParms().Loops(-1, LoopType.Restart));

        startBtnAnima.Append(HOTween.To(btnStart, 0.2f * Time.timeScale, "localScale", new Vector3(0.04f, 0.04f, 0), true, EaseType.Linear, 0));
        startBtnAnima.Append(HOTween.To(btnStart, 0.2f * Time.timeScale, "localScale", new Vector3(-0.04f, -0.04f, 0), true, EaseType.Linear, 0));
        startBtnAnima.Append(HOTween.To(btnStart, 0.2f * Time.timeScale, "localScale", new Vector3(0.04f, 0.04f, 0), true, EaseType.Linear, 0));
        startBtnAnima.Append(HOTween.To(btnStart, 0.2f * Time.timeScale, "localScale", new Vector3(-0.04f, -0.04f, 0), true, EaseType.Linear, 0));
        startBtnAnima.AppendInterval(0.5f * Time.timeScale);

        startBtnAnima.Play();

        ManageTweenComponent(startBtnAnima);
    }

    public void RefreshTitleAnima()
    {
        AutoTween[] autos = title.GetComponentsInChildren<AutoTween>();
        Array.ForEach(autos, delegate(AutoTween at)
        {
            at.StartEffe();
        });
    }

    void ShowStartBtnPressEffe()
    {
        // Title moves 2 up and the button 2 down, both relative, over 0.5 s.
        HOTween.To(title.transform, 0.5f, "localPosition", new Vector3(0, 2f, 0), true, EaseType.Linear, 0);
        HOTween.To(btnStart, 0.5f, "localPosition", new Vector3(0, -2f, 0), true, EaseType.Linear, 0);

    }

    void Update()
    {
        // In auto mode the player cannot drag or press start.
        if (UserData.Instance.isAuto) return;

        // CheckPressValid returns the seat under the pointer; pressing an empty seat leaves
        // originIndex at -1 and starts no drag.
        if (Input.GetMouseButtonDown(0) && GameTool.CheckPressValid(out originIndex))
        {
            lastMousePos = Input.mousePosition;
            //检查是否拾取
            if (board.heros[originIndex].isNull)
            {
                originIndex = -1;
            }
            else
            {
                pickup = true;
                pickedupHero = board.heros[originIndex].prepare;
                pickedupHero.ShowPickup();
                UpdateLayers();
            }
        }

        //如果松开
        if (Input.GetMouseButtonUp(0))
        {
            // Releasing a held hero restores it, clears the marker, and swaps only when released
            // over a seat.
            if (pickup)
            {
                pickup = false;
                pickedupHero.ClearPickup();
                pickedupHero = null;
                ClearDropValid(validIndex);
                int index;
                if (!GameTool.CheckPressValid(out index))
                {
                    originIndex = -1;
                }
                else
                {
                    SwitchHero(originIndex, index);
                    MasterAudio.PlaySound("se-btn-click");
                }
                UpdateLayers();
            }
            else //松开鼠标
            {
                //检查是否是拾取抬起
                int index;

                // Without a held hero, the click sound plays only when the release is not over a
                // seat; the start button is then detected by its collider name.
                if (!GameTool.CheckPressValid(out index))
                {
                    MasterAudio.PlaySound("se-btn-click");
                }

                string pressName = GameTool.GetPressCollider2DName();
                if (pressName == "btn-start")
                {
                    OnClickStartButton();
                }
            }
        }

        if (Input.GetMouseButton(0))
        {
            //解决移动端手指按住不松时 引起的卡顿问题
            if (pickup)
            {
                if(lastMousePos != Input.mousePosition)
                {
                    //处于拾取状态
                    pickedupHero.transform.position = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                    // ScreenToWorldPoint of mousePosition (z 0) lands on the camera plane; adding
                    // 10 on z puts the hero back in front of the camera.
                    pickedupHero.transform.position += new Vector3(0, 0, 10);
                    lastMousePos = Input.mousePosition;
                }

                int index;
                if (GameTool.CheckPressValid(out index))
                {
                    //在Seat上
                    // Moving straight from one seat to another re-shows the grid of the one left.
                    if (index != validIndex) ClearDropValid(validIndex);
                    validIndex = index;
                    ShowDropValid(validIndex);
                }
                else
                {
                    //不在seat上
                    ClearDropValid(validIndex);
                }
            }
        }
    }

    /// <summary>
    /// 强行用于Canvas里的Hero的动画
    /// </summary>
    public void RewindAllPrepareJingle()
    {
        board.heros.ApplyAllItem(h => h.prepare.heroJingleObject.Rewind());
    }

    /// <summary>
    /// Nudges title and button away, then starts the battle through the singleton.
    /// </summary>
    public void OnClickStartButton()
    {
        ShowStartBtnPressEffe();

        Singleton<Battle>.Instance.Play();
    }

    /// <summary>
    /// originT holds the target seat's transform and targetT the origin's. Example, origin 2 to
    /// target 7: the hero at 2 moves under seat 7 and gets seat 7, and the hero at 7 moves under
    /// seat 2 and gets seat 2. The same index on both sides leaves everything in place.
    /// </summary>
    void SwitchHero(int originIndex, int targetIndex)
    {
        if (originIndex == -1 || targetIndex == -1)
        {
            print("invalid switch");
            return;
        }

        Transform originT = board.heros[targetIndex].transform, targetT = board.heros[originIndex].transform;

        if(targetT == null)
        {
            print("invalid switch");
            return;
        }

        Hero h = board.heros[targetIndex];
        SetHeroTrans(targetIndex, targetT);
        board.heros[targetIndex] = board.heros[originIndex];
        if (board.heros[targetIndex] != null)
        {
            board.heros[targetIndex].seat = targetIndex;
        }

        if (originT != null)
        {
            SetHeroTrans(originIndex, originT);
        }
        board.heros[originIndex] = h;
        if (board.heros[originIndex] != null)
        {
            board.heros[originIndex].seat = originIndex;
        }
    }

    void SetHeroTrans(int index, Transform trans)
    {
        // Zeroing the local position puts the hero on the seat's anchor.
        trans.parent = board.seats[index];
        trans.localPosition = Vector3.zero;
    }

    void ShowDropValid(int index)
    {
        // The marker sits at the seat collider's center, and the hovered hero's grid is hidden
        // while it is there.
        dropValid.parent = board.seats[index];
        float x = board.seats[index].GetComponent<BoxCollider2D>().center.x;
        float y = board.seats[index].GetComponent<BoxCollider2D>().center.y;
        dropValid.localPosition = new Vector3(x, y, 0);

        board.heros[index].prepare.prepareGrid.SetActive(false);
    }

    void ClearDropValid(int index)
    {
        // The grid is re-shown for every hovered seat except the origin, which the pick-up owns.
        dropValid.parent = transform;
        dropValid.localPosition = dropValidDefalutPos;

        //不是拾取的角色
        if (index != originIndex)
        {
            board.heros[index].prepare.prepareGrid.SetActive(true);
        }
    }

    public void UpdateLayers()
    {
        // Elements are re-added from scratch: base layers, then the marker, then every hero except
        // the held one, then the held hero after everything else.
        layerManager.Clear();

        layerManager.AddElement(board.baseLayers);

        if (dropValid != null)
        {
            layerManager.AddElement(dropValid.gameObject);
        }

        foreach (Hero h in board.heros)
        {
            if (h == null)
            {
                continue;
            }
            if (pickedupHero != null && h.gameObject == pickedupHero.gameObject)
            {
                continue;
            }
            layerManager.AddElement(h.gameObject);
        }
        if (pickedupHero != null)
        {
            layerManager.AddElement(pickedupHero.gameObject);
        }

        layerManager.UpdateOrders("Board");
    }

    public override void ClearTweenComponentList()
    {
        // Also clears the tween lists of every prepare on both sides.
        base.ClearTweenComponentList();

        leftPrepares.ForEach(delegate(HeroPrepare prepare)
        {
            prepare.ClearTweenComponentList();
        });

        rightPrepares.ForEach(delegate(HeroPrepare prepare)
        {
            prepare.ClearTweenComponentList();
        });
    }
}
