/*
 * Parses compact monster layout strings into six slots, two rows of three, and provides list
 * helpers for stat bonuses. A layout is a '#'-separated string. Its first field describes each row
 * with a count digit, an optional position digit and letters, and the later fields hold the values
 * those letters pick, with 'a' taking field 1. TeamMonster and TeamInts each read that first field
 * with their own parser, while TeamString only rewrites shorthand into a longer form. The Property
 * helpers copy, scale, merge and sort bonus lists, and the Clone variants work on copies so
 * Property objects shared with other lists keep their values.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Model;


public static class CustomExtension {
    /// <summary>
    /// Returns the expanded form without the '#' added below. For "1a", step one gives "#12a", and
    /// the later patterns need a non-letter after the letter, so "12a" is returned.
    /// </summary>
    public static string TeamString(string s)//怪物職業組列表
    {
        string ss = "#" + s;
        // → "#" + s,允許職業組A(1d1a)
         //allows jobgroup,e.g. A(1d1a)

        string pattern = "([^0-9])([1-2])(?=[a-zA-Z])";
        // Inserts a '2' after a lone 1 or 2 that follows a non-digit and precedes a letter.
        // GetTeamString reads that digit as a position, so a single monster defaults to the middle
        // slot and a pair to both ends.
        string replres = "$1${2}2";
        //前有非數字,後接a~z
        //closely before nondecimal letters,back with an english letter 

        //ex.                       → ##1a#1a#2a#2 等於(1a2a)(1a2)
        //ex. BBC#2a#2b#3a#3b#3c    → BBC##2a2a#2b2b#3a3a#3b3b3b

        ss = Regex.Replace(ss, pattern, replres);//允許職業組及B簡寫B(1d1a) +
        //allows jobgroup and the use of B group symbol ; B(1d1a) + 

        pattern = "2([0-9])([a-zA-Z])(?=[^a-zA-Z])";//允許B組補齊
        // Repeats the letter after a '2'+digit prefix when a non-letter follows, so "#22a#"
        // becomes "#22aa#" and both monsters of the pair get a letter. The lookahead needs a
        // following character, so a row at the very end is left as it is.
        replres = "2$1$2$2";//两数字后接a~z,非a~z後
                              //behinde the figures,the letter closely back with any english letter but a~z

        //    ex.   ##2a2a#2b2b#3a3a#3b3b3b
        //      → ##2aa2ab2bbb#3aaa#3bbb3b

        ss = Regex.Replace(ss, pattern, replres);//允許B(1d1a+2d2)
        //allows group symbol "B(1d1a+2d2)"



        pattern = "([^0-9]3[a-zA-Z])([a-zA-Z])(?=[^a-zA-Z])";//解決b組3列未補齊
                                              //allows geometrical group to finish group symbol 
                                              //becuase group symbol is 2 raws geometry
        replres = "$1$2$2";

        //        ex.     ##2aa2ab2bbb#3aaa#3bbb3b
        //          ↑shortten string

        ss = Regex.Replace(ss, pattern, replres);

        //        ex.     ##2aa2ab2bbb#3aaa#3bbb3b3b
        //      → ##2aa2ab2bbb#3aaa#3bbb3b3bb


        pattern = "([^0-9]3)([a-zA-Z])(?=[^a-zA-Z])";//解決b組3列未補齊 縮短字串
                                      //allows group symbol 33b
        replres = "$1$2$2$2";

        //     ex.      ##2aa2ab2bbb#3aaa#3bbb3b3bb
        //      →       ##2aa2ab2bbb#3aaa#3bbb3b3b3b3b
        ss = Regex.Replace(ss, pattern, replres);
        // The third and fourth replacements fill a '3' row: "#3ab#" becomes "#3abb#" and "#3a#"
        // becomes "#3aaa#", so each such row carries three letters before the leading '#' is
        // dropped here.
        return ss.Substring(1);//沒有數字組合有錯誤
    }
    /// <summary>
    /// Fills slots 0–2 for the first row and 3–5 for the second, and untouched slots stay '\0'. ss
    /// is set to a fixed offset, not advanced, so the second row is always read from index 3 after
    /// a '1' row and from index 4 otherwise. Reading stops once ss reaches the string length.
    /// </summary>
    static char[] GetTeamString(string s)//怪物職業組列表
                                         //職業組\"#\"後分兩種排法1#和2#  1#==>enmu字符串型態 2#==>職業職業分開
                                         //after the symbol"#",it called job group,and it has 2 kinds of combinations,"1#" "2#"
    {
        char[] monList = new char[6];
        //1#e.g. AAAAAA
        //2#e.g. BBCC

        for (int i = 0, ss = 0; i < 2 && s.Length > ss; i++)//i<2 怪物2排 / s.Length>ss 怪物數量
                                                            //i<2 2 raws of monster      / s.Length>ss number of monster
        {//ss:怪物字數
            // Row form '1' + position + letter: "12a" puts 'a' in slot 3*i+1, the middle one.
            if (s[ss] == '1') {//允許開頭的第 1 葉片寫 幾個 a ~ z
               //allow the first word to write how many a~z combination in the beginning

                //          1h1A [0]->sprite A position [1]->sprite spcific position [2]->jobletter
                monList[3 * i + int.Parse(s[ss + 1].ToString()) - 1] = s[ss + 2];//職業代號反應至elementlist
                                                                                 //jobcode reflacts to elementlist
                                                                                 //ss增加判斷停止格數
                                                                                 //ss add to judge block forward steps
                ss = 3;//為了判斷止跳過職業代號與位子
                       //to jump over jobcode and position when we judge the end
            } else if (s[ss] == '2') {//允許簡寫2葉片有CD 與 CC
                //allow modified 2 raw CD, also CC
                for (int j = 0; j < 2; j++) {//2排

                    // Row form '2' + gap digit g + two letters: letter j goes to slot j, or j+1
                    // once j+1 reaches g. "22ab" fills slots 0 and 2, "23ab" fills 0 and 1, and
                    // "21ab" fills 1 and 2.
                    monList[3 * i + j + (j + 1 < int.Parse(s[ss + 1].ToString()) ? 0 : 1)] = s[ss + 2 + j];
                    //  3 * i 看是第二排
                    //  j + 1 < int.Parse(s[ss + 1].ToString()) ? 0 : 1) 職業列表定位
                    //  s[ss + 2 + j] 獲取文字串的定位
                    //  ss = 3開頭定位

                    //  3 * i
                    //  check if it's the second column

                    //  j + 1 < int.Parse(s[ss + 1].ToString()) ? 0 : 1) job list position
                    //  s[ss + 2 + j] get character position
                    //  ss = 3 start position

                }
                ss = 4;//跳過職業代號兩位
                       //jump over 2 jobcodes
            } else {//出現小寫職業
                // Any other leading character, such as '3', is skipped, and the next three
                // characters fill the row in order.
                for (int k = 0; k < 3; k++) {
                    monList[3 * i + k] = s[ss + k + 1];
                }//+1因為有#要跳過
                ss = 4;//跳過職業代號IN3個+1是#
                       //jump over 3 figures for jobcode，enmu/s 
            }

        }
        return monList;//傳查表
    }

    //驗證怪物兵種
    //verify the figure of monster
    public static MonsterCsvUnit[] TeamMonster(string s) {
        // split[0] is the layout, and the n-th lowercase letter picks split[n], so 'a' reads
        // split[1].
        string[] split = s.Split('#');
        char[] job = GetTeamString(split[0]);

        MonsterCsvUnit[] monArr = new MonsterCsvUnit[6];
        for (int i = 0; i < job.Length; i++) {
            // Lowercase letters give a normal unit and uppercase ones an elite unit with the same
            // field mapping ('A' reads split[1]). '\0' slots pass neither test and stay null.
            if (job[i] >= 'a')
                monArr[i] = new MonsterCsvUnit() { id = int.Parse(split[job[i] - 'a' + 1]) };
            else if (job[i] >= 'A')
                monArr[i] = new MonsterCsvUnit() { id = int.Parse(split[job[i] - 'A' + 1]), isElite = true };
            //的陣列中找到對應字串的位置來把底下的string轉換為對應的int//elite巨兵
            //赋char位置 monster的position
        }
        return monArr;
    }
    /// <summary>
    /// Returns six slot values taken from the '#' fields, with 0 for empty slots. For at most two
    /// rows, a small state machine runs over the first field: a=0 reads a row's monster count, a=1
    /// marks the used slots, and a=2 reads the letters.
    /// </summary>
    public static int[] TeamInts(string s) { //怪物結構加總計算
        string[] splited = s.Split('#');
        int[] monArr = new int[6];

        for (int i = 0; i < monArr.Length; i++) {
            // -1 marks an empty slot until the final pass turns it into 0.
            monArr[i] = -1;
        }

        int[] x = new int[6];
        char[] s2 = splited[0].ToCharArray();
        int a = 0; //單雙列判定
        int mCount = 0; //一排怪物個數
        int idx = 0;
        int p = 0;
        int l = 0;//支援2D陣列 0~1為CD 2~3為AB

        do {
            if (a == 0) {
                while (!char.IsNumber(s2[l])) l++;
                mCount = int.Parse(s2[l].ToString());
                l++;
                a = 1;
                // A count of 0 leaves the whole row empty and moves to the next row without
                // reading letters.
                if (mCount == 0) {
                    a = 0;
                    for (int i = idx * 3; i < idx * 3 + 3; i++)
                        monArr[i] = -1;
                    idx++;
                }
            }
            if (a == 1) { //一排怪怪的 ABC 判斷
                if (mCount < 3) {
                    if (char.IsNumber(s2[l])) {
                        p = int.Parse(s2[l].ToString());
                        l++;
                    }
                    else {
                        // With no position digit, p defaults to 2, the middle slot.
                        p = 2;
                    }
                }
                else {
                    // Three or more monsters fill every slot of the row.
                    for (int i = idx * 3; i < idx * 3 + 3; i++)
                        monArr[i]++;
                }
                //因為AB怪c是空的 ; 但如果是1怪中間是空的,2怪下列是空的,-1其實可以刪
                if (mCount == 1) {
                    // One monster: only slot p rises from -1 to 0, so p=2 marks the middle slot.
                    monArr[idx * 3 + p - 1]++;//只有一隻的時候他是在中間位置
                }
                if (mCount == 2) {
                    // Two monsters: slot p drops to -2 and then every slot rises by one, so p
                    // becomes the single gap. With p=2 the row is [0,-1,0].
                    monArr[idx * 3 + p - 1]--;//1為上層2為下層,剛剛4是最大值,因為對應陣列是怪物計數的數量明白嗎
                    for (int i = idx * 3; i < idx * 3 + 3; i++)
                        monArr[i]++;
                }
                a = 2;
            }
            if (a == 2) { //怪物階級
                int xq = 0;
                do {
                    // Letter 'a' (or elite 'A') maps to field 1 and 'b' to field 2. Reading stops
                    // at mCount letters, at the string end, or at the next row's count digit.
                    x[xq] = s2[l] - (s2[l] >= 'a' ? 'a' : 'A') + 1;
                    xq++;
                    l++;
                } while (xq < mCount && l < s2.Length && !char.IsNumber(s2[l]));
                // Missing letters repeat the last one read, so "3a" gives three monsters of field
                // 1.
                while (xq < mCount) {
                    x[xq] = x[xq - 1];
                    xq++;
                }

                int dl = idx * 3;
                //呼叫字母等級
                //if要顧是-1 就寫在prt ，0@已經是首先排除的怪物了0~3是上層4~6是下層，還要排除前若0怪
                for (int i = idx * 3; i < idx * 3 + 3; i++) {
                    // Used slots take letters in order, and dl grows at each gap so the letter
                    // index skips it: [0,-1,0] gets x[0] and x[1].
                    if (monArr[i] != -1)
                        monArr[i] = x[i - dl];
                    else
                        dl++;
                }
                a = 0;
                idx++;
            }
        } while (l < s2.Length && idx < 2);

        // For "2a3b#101#202" the rows become [1,-1,1] and [2,2,2], so the result is
        // [101,0,101,202,202,202].
        for (int i = 0; i < monArr.Length; i++) {//怪的結構排列簡單的轉換相同數字
            if (monArr[i] == -1)
                monArr[i] = 0;
            else
                monArr[i] = int.Parse(splited[monArr[i]]); //怪的數值設置
        }

        return monArr;
    }



    /// <summary>
    /// Appends copies, so later scaling or merging of list leaves list2's objects unchanged.
    /// </summary>
    public static void AddRangeClone(this List<Model.Property> list, IList<Model.Property> list2) {
        List<Model.Property> cloneList = new List<Model.Property>();
        foreach (var p in list2) {
            Model.Property cloneP = new Model.Property() {
                name = p.name,
                value = p.value
            };
            cloneList.Add(cloneP);
        }
        list.AddRange(cloneList);
    }
    /// <summary>
    /// Works like AddRangeClone, but each copy's value is multiplied by plusValue: 4 with 1.5 gives
    /// 6.
    /// </summary>
    public static void AddRangePlusClone(this List<Model.Property> list, IList<Model.Property> list2, float plusValue) {
        List<Model.Property> cloneList = new List<Model.Property>();
        foreach (var p in list2) {
            Model.Property cloneP = new Model.Property() {
                name = p.name,
                value = p.value * plusValue
            };
            cloneList.Add(cloneP);
        }
        list.AddRange(cloneList);
    }
    /// <summary>
    /// Joins the ToDescription texts directly. Each one ends with a space, so the result has a
    /// trailing space, and an empty list gives an empty string.
    /// </summary>
    public static string ToStringDescription(this List<Model.Property> list) {
        string tos = string.Empty;
        foreach (var p in list) {
            tos += p.ToDescription();
        }
        return tos;
    }
    /// <summary>
    /// Puts one bonus per line, and TrimEnd drops the final newline.
    /// </summary>
    public static string ToSecJobDescription(this List<Model.Property> list) {
        string tos = string.Empty;
        foreach (var p in list) {
            tos += p.ToDescription() + "\n";
        }
        tos = tos.TrimEnd('\n');
        return tos;
    }
    /// <summary>
    /// Multiplies in place, so every list sharing these Property objects sees the new values;
    /// PlusClone avoids that.
    /// </summary>
    public static void Plus(this List<Model.Property> list, float value) {
        foreach (var p in list) {
            p.value *= value;
        }
    }
    /// <summary>
    /// Merges same-name entries into the earliest one, then sorts by order. It scans from the end
    /// so removals never shift unvisited indexes. [atk 5, def 2, atk 3] becomes [atk 8, def 2], and
    /// the earlier Property object itself is changed.
    /// </summary>
    public static void Unique(this List<Model.Property> list) {//尋找其他同樣的 物件
        for (int i = list.Count - 1; i > 0; i--) {
            //依序搜尋最末端
            for (int j = 0; j < i; j++) {
                //相連詞條合併
                if (list[i].SameWith(list[j])) {
                    list[j].value += list[i].value;
                    list.Remove(list[i]);
                    break;
                }
            }
        }
        list.SortByProperty();
    }
    /// <summary>
    /// Removes later duplicates and keeps first occurrences in their original order: [3,1,3,2,1]
    /// becomes [3,1,2].
    /// </summary>
    public static void Unique(this List<int> list) {
        for (int i = list.Count - 1; i > 0; i--) {
            for (int j = 0; j < i; j++) {
                if (list[i] == list[j]) {
                    list.RemoveAt(i);
                    break;
                }
            }
        }
    }
    /// <summary>
    /// Replaces the entries with scaled copies instead of changing the existing objects.
    /// </summary>
    public static void PlusClone(this List<Model.Property> list, float value) {
        List<Model.Property> cloneList = new List<Model.Property>();
        foreach (var p in list) {
            Model.Property cloneP = new Model.Property();
            cloneP.name = p.name;
            cloneP.value = p.value * value;
            cloneList.Add(cloneP);
        }
        list.Clear();
        list.AddRange(cloneList);
    }
    /// <summary>
    /// Merges and sorts copies, then swaps them in, so the original Property objects keep their
    /// values.
    /// </summary>
    public static void UniqueClone(this List<Model.Property> list) {
        List<Model.Property> cloneList = new List<Model.Property>();
        cloneList.AddRangeClone(list);
        cloneList.Unique();
        list.Clear();
        list.AddRange(cloneList);
    }

    /// <summary>
    /// Sorts ascending by order, so hp, ranked 10, comes after the other seven stats.
    /// </summary>
    public static void SortByProperty(this List<Model.Property> list) {
        list.Sort(
            (a, b) => {
                return a.order.CompareTo(b.order);
            }
        );
    }
}
