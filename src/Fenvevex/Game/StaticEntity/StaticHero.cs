/*
 * Describes one hero's static definition: name, quality, camp, kind, skill texts, effect and sound
 * ids, and a set of stat strings. Each stat string is split on '|' into a HeroProperty holding up
 * to five integers (hp, att, def, speed, skill id). The parsed object is built inside the string's
 * setter, so callers read it through a get-only property, while the raw string itself has no
 * getter. The skill figure string is split the same way into an int array. Parsing happens once
 * per assignment, so a changed value must be applied by setting the string again.
 */
using System;
using System.Text.RegularExpressions;

namespace Fenvevex.Game.StaticEntity
{
    /// <summary>
    /// 武将静态类
    /// </summary>
    public class StaticHero
    {
        #region private field
        private int id;
        private String heroName;
        private int heroStar;
        private int heroCamp;
        private int heroKind;
        /// <summary>
        /// From here down, each raw string field is paired with the HeroProperty that is parsed
        /// from it whenever the string is set.
        /// </summary>
        private string heroProperty;
        private HeroProperty property;
        private int heroSkillNum;
        private string heroAdvance1;
        private HeroProperty advance1;
        private string heroAdvance2;
        private HeroProperty advance2;
        private string heroAdvance3;
        private HeroProperty advance3;
        private string heroAdvance4;
        private HeroProperty advance4;
        private string heroAdvance5;
        private HeroProperty advance5;
        private string heroAdvance6;
        private HeroProperty advance6;
        private string heroAdvance7;
        private HeroProperty advance7;
        private string heroAdvance8;
        private HeroProperty advance8;
        private string heroAdvance9;
        private HeroProperty advance9;
        /// <summary>
        /// The lvUp strings are parsed even when null, which leaves a HeroProperty of all zeros
        /// rather than a null parsed field.
        /// </summary>
        private string heroLvUp1;
        private HeroProperty lvUp1;
        private string heroLvUp2;
        private HeroProperty lvUp2;
        private string heroLvUp3;
        private HeroProperty lvUp3;
        private string heroLvUp4;
        private HeroProperty lvUp4;
        private string heroLvUp5;
        private HeroProperty lvUp5;
        private string heroLvUp6;
        private HeroProperty lvUp6;
        private string heroLvUp7;
        private HeroProperty lvUp7;
        private string heroLvUp8;
        private HeroProperty lvUp8;
        private string heroLvUp9;
        private HeroProperty lvUp9;
        /// <summary>
        /// lvUps1 is one more growth entry, parsed the same way as lvUp1 to lvUp9.
        /// </summary>
        private string heroLvUps1;
        private HeroProperty lvUps1;
        private string heroActiveSkill0;
        private string heroPassiveSkill1;
        private string heroPassiveState1;
        private string heroPassiveSkill2;
        private string heroPassiveState2;
        private string heroPassiveSkill3;
        private string heroPassiveState3;
        private string heroPassiveSkill4;
        private string heroPassiveState4;
        private string heroPassiveSkill5;
        private string heroPassiveState5;
        private string heroPassiveSkill6;
        private string heroPassiveState6;
        /// <summary>
        /// The star-up strings stay raw, because no setter parses them.
        /// </summary>
        private string hero4StarUp5;
        private string hero5StarUp6;
        private string hero6StarUp7;
        private string hero7StarUp8;
        private string hero8StarUp9;
        private int substitution;
        private int probability;
        private int headPortrait;//武将形象
        /// <summary>
        /// skillsFigure is the raw '|'-separated list, and skillsFigureId holds the numbers parsed
        /// from it.
        /// </summary>
        private String skillsFigure;
        private int[] skillsFigureId;
        private string skillName1;
        private string skillName2;
        private string skillName3;
        private string skillName4;
        private string skillDescribe1;
        private string skillDescribe2;
        private string skillDescribe3;
        private string skillDescribe4;
        private string skillDescribe5;
        private string skillDescribe6;
        private string skillDescribe7;
        private int changeHero;
        private int skillTuroId;//必杀特效
        private int skillId;//必杀特效
        private int normalTuroId;//普攻特效
        private int normalId;//普攻特效
        private string musicSkill;
        private string musicNormal;
        private string shatterDesc;
        private int imagePic;
        #endregion
        #region public field
        public Int32 Id { set { this.id = value; } get { return id; } }
        /// <summary>
        /// 名称
        /// </summary>
        public String HeroName { set { this.heroName = value; } get { return heroName; } }
        /// <summary>
        /// 品质(1白色,2绿色,3蓝色,4紫色,5金色,6橙色,7红色,8粉紫色,9亮黄色)
        /// </summary>
        public int HeroStar { set { this.heroStar = value; } get { return heroStar; } }
        /// <summary>
        /// 阵营(1魏2蜀3吴4群)
        /// </summary>
        public int HeroCamp { set { this.heroCamp = value; } get { return heroCamp; } }
        /// <summary>
        /// 类别(1力士2猛将3谋士4文武5防将6勇将)
        /// </summary>
        public int HeroKind { set { this.heroKind = value; } get { return heroKind; } }/// <summary>
                                                                                        /// 基础属性(city)
                                                                                        /// </summary>
        public string HeroProperty
        {
            // This is write-only: the raw text cannot be read back, only the parsed Property
            // below.
            set
            {
                heroProperty = value;
                // Assigning null leaves property as it was, so setting null after a value keeps
                // the earlier parse; before any value, Property stays null.
                if (heroProperty != null)
                {
                    // For example, "100|20|15|8|3" gives Hp 100, Att 20, Def 15, Speed 8 and
                    // SkillId 3.
                    property = new HeroProperty(heroProperty);
                }
            }
        }
        /// <summary>
        /// This returns null until HeroProperty is set to a non-null string.
        /// </summary>
        public HeroProperty Property
        {
            get
            {
                return property;
            }
        }
        /// <summary>
        /// 技能个数
        /// </summary>
        public int HeroSkillNum { set { this.heroSkillNum = value; } get { return heroSkillNum; } }
        /// <summary>
        /// 一阶属性
        /// </summary>
        public string HeroAdvance1
        {
            // The advance stages follow the same pattern as HeroProperty: store the string, then
            // parse it only if it is non-null.
            set
            {
                heroAdvance1 = value;
                // The HeroLvUp setters below parse null too, but this one does not, so a null
                // advance string leaves Advance1 null or unchanged.
                if (heroAdvance1 != null)
                {
                    // A new HeroProperty replaces the old one each time, so a shorter string such
                    // as "50|10" sets Def, Speed and SkillId to 0 rather than keeping the earlier
                    // values.
                    advance1 = new HeroProperty(heroAdvance1);
                }
            }
        }
        /// <summary>
        /// Callers must handle null, because this stays null until HeroAdvance1 gets a non-null
        /// string.
        /// </summary>
        public HeroProperty Advance1
        {
            get
            {
                return advance1;
            }
        }
        /// <summary>
        /// 二阶属性
        /// </summary>
        public string HeroAdvance2
        {
            set
            {
                heroAdvance2 = value;
                if (heroAdvance2 != null)
                {
                    // A string with more than five parts, like "1|2|3|4|5|6", keeps only the first
                    // five numbers, and the sixth is ignored by the parser.
                    advance2 = new HeroProperty(heroAdvance2);
                }
            }
        }
        /// <summary>
        /// This is null until HeroAdvance2 receives a non-null string.
        /// </summary>
        public HeroProperty Advance2
        {
            get
            {
                return advance2;
            }
        }
        /// <summary>
        /// 三阶属性
        /// </summary>
        public string HeroAdvance3
        {
            set
            {
                heroAdvance3 = value;
                if (heroAdvance3 != null)
                {
                    // A part that is not an integer, as in "10|x|5", leaves Att at 0 while Hp 10
                    // and Def 5 still parse.
                    advance3 = new HeroProperty(heroAdvance3);
                }
            }
        }
        public HeroProperty Advance3
        {
            get
            {
                return advance3;
            }
        }
        /// <summary>
        /// 四阶属性
        /// </summary>
        public string HeroAdvance4
        {
            set
            {
                heroAdvance4 = value;
                if (heroAdvance4 != null)
                {
                    // A leading minus sign is accepted: "-5|0|0|0" gives Hp -5, and no range check
                    // is applied.
                    advance4 = new HeroProperty(heroAdvance4);
                }
            }
        }
        public HeroProperty Advance4
        {
            get
            {
                return advance4;
            }
        }
        /// <summary>
        /// 五阶属性
        /// </summary>
        public string HeroAdvance5
        {
            set
            {
                heroAdvance5 = value;
                if (heroAdvance5 != null)
                {
                    // A part beyond the int range, such as 3000000000, fails TryParse and becomes
                    // 0.
                    advance5 = new HeroProperty(heroAdvance5);
                }
            }
        }
        public HeroProperty Advance5
        {
            get
            {
                return advance5;
            }
        }
        /// <summary>
        /// 六阶属性
        /// </summary>
        public string HeroAdvance6
        {
            set
            {
                heroAdvance6 = value;
                if (heroAdvance6 != null)
                {
                    // HeroProperty exposes getters only, so the stage values change only by
                    // assigning a new string here.
                    advance6 = new HeroProperty(heroAdvance6);
                }
            }
        }
        public HeroProperty Advance6
        {
            get
            {
                return advance6;
            }
        }
        /// <summary>
        /// 七阶属性
        /// </summary>
        public string HeroAdvance7
        {
            set
            {
                heroAdvance7 = value;
                if (heroAdvance7 != null)
                {
                    advance7 = new HeroProperty(heroAdvance7);
                }
            }
        }
        /// <summary>
        /// This stays null until HeroAdvance7 is given a non-null string; a later null assignment
        /// does not clear it.
        /// </summary>
        public HeroProperty Advance7
        {
            get
            {
                return advance7;
            }
        }
        /// <summary>
        /// 八阶属性
        /// </summary>
        public string HeroAdvance8
        {
            set
            {
                heroAdvance8 = value;
                if (heroAdvance8 != null)
                {
                    advance8 = new HeroProperty(heroAdvance8);
                }
            }
        }
        public HeroProperty Advance8
        {
            get
            {
                return advance8;
            }
        }
        /// <summary>
        /// 九阶属性
        /// </summary>
        public string HeroAdvance9
        {
            set
            {
                heroAdvance9 = value;
                if (heroAdvance9 != null)
                {
                    advance9 = new HeroProperty(heroAdvance9);
                }
            }
        }
        /// <summary>
        /// This holds the ninth stage; it is built and read the same way as the stages before it.
        /// </summary>
        public HeroProperty Advance9
        {
            get
            {
                return advance9;
            }
        }
        /// <summary>
        /// 1阶属性成长
        /// </summary>
        public string HeroLvUp1
        {
            // Unlike the advance setters, there is no null check here, so HeroLvUp1 = null still
            // assigns a new HeroProperty.
            set
            {
                heroLvUp1 = value;
                // With null input the constructor returns at once, so LvUp1 then reads Hp, Att,
                // Def, Speed and SkillId as 0.
                lvUp1 = new HeroProperty(heroLvUp1);
            }
        }
        /// <summary>
        /// This is null only while HeroLvUp1 has never been assigned; after any assignment, even
        /// null, it is an object.
        /// </summary>
        public HeroProperty LvUp1
        {
            get
            {
                return lvUp1;
            }
        }
        /// <summary>
        /// 2阶属性成长
        /// </summary>
        public string HeroLvUp2
        {
            set
            {
                heroLvUp2 = value;
                // For example, "2|1|1|0" gives growth Hp 2, Att 1, Def 1 and Speed 0, and SkillId
                // 0 because the fifth part is absent.
                lvUp2 = new HeroProperty(heroLvUp2);
            }
        }
        public HeroProperty LvUp2
        {
            get
            {
                return lvUp2;
            }
        }
        /// <summary>
        /// 三阶属性成长
        /// </summary>
        public string HeroLvUp3
        {
            set
            {
                heroLvUp3 = value;
                // Reassigning replaces the whole object, so no value from an earlier parse carries
                // over.
                lvUp3 = new HeroProperty(heroLvUp3);
            }
        }
        public HeroProperty LvUp3
        {
            get
            {
                return lvUp3;
            }
        }
        /// <summary>
        /// 四阶属性成长
        /// </summary>
        public string HeroLvUp4
        {
            set
            {
                heroLvUp4 = value;
                // Setting HeroLvUp4 to null after "5|5|5|5" resets LvUp4 to all zeros instead of
                // keeping the fives.
                lvUp4 = new HeroProperty(heroLvUp4);
            }
        }
        public HeroProperty LvUp4
        {
            get
            {
                return lvUp4;
            }
        }
        /// <summary>
        /// 五阶属性成长
        /// </summary>
        public string HeroLvUp5
        {
            set
            {
                heroLvUp5 = value;
                // Each assignment allocates a fresh HeroProperty, even when the text is the same
                // as before.
                lvUp5 = new HeroProperty(heroLvUp5);
            }
        }
        public HeroProperty LvUp5
        {
            get
            {
                return lvUp5;
            }
        }
        /// <summary>
        /// 六阶属性成长
        /// </summary>
        public string HeroLvUp6
        {
            set
            {
                heroLvUp6 = value;
                lvUp6 = new HeroProperty(heroLvUp6);
            }
        }
        public HeroProperty LvUp6
        {
            get
            {
                return lvUp6;
            }
        }
        /// <summary>
        /// 七阶属性成长
        /// </summary>
        public string HeroLvUp7
        {
            set
            {
                heroLvUp7 = value;
                lvUp7 = new HeroProperty(heroLvUp7);
            }
        }
        public HeroProperty LvUp7
        {
            get
            {
                return lvUp7;
            }
        }
        /// <summary>
        /// 八阶属性成长
        /// </summary>
        public string HeroLvUp8
        {
            set
            {
                heroLvUp8 = value;
                lvUp8 = new HeroProperty(heroLvUp8);
            }
        }
        public HeroProperty LvUp8
        {
            get
            {
                return lvUp8;
            }
        }
        /// <summary>
        /// 九阶属性成长
        /// </summary>
        public string HeroLvUp9
        {
            set
            {
                heroLvUp9 = value;
                lvUp9 = new HeroProperty(heroLvUp9);
            }
        }
        public HeroProperty LvUp9
        {
            get
            {
                return lvUp9;
            }
        }
        /// <summary>
        /// 1级属性成长
        /// </summary>
        public string HeroLvUps1
        {
            set
            {
                heroLvUps1 = value;
                // This entry is parsed exactly like the per-stage entries, into its own object.
                lvUps1 = new HeroProperty(heroLvUps1);
            }
        }
        public HeroProperty LvUps1
        {
            get
            {
                return lvUps1;
            }
        }
        public String HeroActiveSkill0 { set { this.heroActiveSkill0 = value; } get { return heroActiveSkill0; } }
        public String HeroPassiveSkill1 { set { this.heroPassiveSkill1 = value; } get { return heroPassiveSkill1; } }
        public String HeroPassiveState1 { set { this.heroPassiveState1 = value; } get { return heroPassiveState1; } }
        public String HeroPassiveSkill2 { set { this.heroPassiveSkill2 = value; } get { return heroPassiveSkill2; } }
        public String HeroPassiveState2 { set { this.heroPassiveState2 = value; } get { return heroPassiveState2; } }
        public String HeroPassiveSkill3 { set { this.heroPassiveSkill3 = value; } get { return heroPassiveSkill3; } }
        public String HeroPassiveState3 { set { this.heroPassiveState3 = value; } get { return heroPassiveState3; } }
        public String HeroPassiveSkill4 { set { this.heroPassiveSkill4 = value; } get { return heroPassiveSkill4; } }
        public String HeroPassiveState4 { set { this.heroPassiveState4 = value; } get { return heroPassiveState4; } }
        public String HeroPassiveSkill5 { set { this.heroPassiveSkill5 = value; } get { return heroPassiveSkill5; } }
        public String HeroPassiveState5 { set { this.heroPassiveState5 = value; } get { return heroPassiveState5; } }
        public String HeroPassiveSkill6 { set { this.heroPassiveSkill6 = value; } get { return heroPassiveSkill6; } }
        public String HeroPassiveState6 { set { this.heroPassiveState6 = value; } get { return heroPassiveState6; } }
        public String Hero4StarUp5 { set { this.hero4StarUp5 = value; } get { return hero4StarUp5; } }
        public String Hero5StarUp6 { set { this.hero5StarUp6 = value; } get { return hero5StarUp6; } }
        public String Hero6StarUp7 { set { this.hero6StarUp7 = value; } get { return hero6StarUp7; } }
        public String Hero7StarUp8 { set { this.hero7StarUp8 = value; } get { return hero7StarUp8; } }
        public String Hero8StarUp9 { set { this.hero8StarUp9 = value; } get { return hero8StarUp9; } }
        public Int32 Substitution { set { this.substitution = value; } get { return substitution; } }
        public Int32 Probability { set { this.probability = value; } get { return probability; } }
        public int HeadPortrait		//图片名
        {
            get
            {
                return headPortrait;
            }

            set
            {
                headPortrait = value;
            }
        }

        public string SkillsFigure
        {
            // This is write-only; the parsed ids are read through SkillsFigureId.
            set
            {
                skillsFigure = value;
                // Assigning null keeps the previous array, which is null if the property was never
                // set.
                if (skillsFigure != null)
                {
                    // The escaped pipe makes the split happen on literal '|' characters; an
                    // unescaped '|' in a regex is an empty alternation.
                    string[] contants = Regex.Split(skillsFigure, @"\|");
                    // The array has one slot per part, so "12|x|7" gives a length of 3.
                    skillsFigureId = new int[contants.Length];
                    for (int i = 0; i < contants.Length; i++)
                    {
                        // A failed parse stores 0 in its slot, so "12|x|7" becomes [12, 0, 7].
                        int.TryParse(contants[i], out skillsFigureId[i]);
                    }
                }
            }
        }
        /// <summary>
        /// This returns the array itself, so a caller's writes change what later readers see.
        /// </summary>
        public int[] SkillsFigureId
        {
            get
            {
                return skillsFigureId;
            }
        }
        /// <summary>
        /// 技能0名
        /// </summary>
        public String SkillName1 { set { this.skillName1 = value; } get { return skillName1; } }
        /// <summary>
        /// 技能1名
        /// </summary>
        public String SkillName2 { set { this.skillName2 = value; } get { return skillName2; } }
        /// <summary>
        /// 技能2名
        /// </summary>
        public String SkillName3 { set { this.skillName3 = value; } get { return skillName3; } }
        /// <summary>
        /// 技能3
        /// </summary>
        public String SkillName4 { set { this.skillName4 = value; } get { return skillName4; } }
        /// <summary>
        /// 技能0描述
        /// </summary>
        public String SkillDescribe1 { set { this.skillDescribe1 = value; } get { return skillDescribe1; } }
        /// <summary>
        /// 技能1描述
        /// </summary>
        public String SkillDescribe2 { set { this.skillDescribe2 = value; } get { return skillDescribe2; } }
        /// <summary>
        /// 技能2描述
        /// </summary>
        public String SkillDescribe3 { set { this.skillDescribe3 = value; } get { return skillDescribe3; } }
        /// <summary>
        /// 技能3描述
        /// </summary>
        public String SkillDescribe4 { set { this.skillDescribe4 = value; } get { return skillDescribe4; } }
        /// <summary>
        /// 技能3描述
        /// </summary>
        public String SkillDescribe5 { set { this.skillDescribe5 = value; } get { return skillDescribe5; } }
        /// <summary>
        /// 技能3描述
        /// </summary>
        public String SkillDescribe6 { set { this.skillDescribe6 = value; } get { return skillDescribe6; } }
        /// <summary>
        /// 技能4描述
        /// </summary>
        public String SkillDescribe7 { set { this.skillDescribe7 = value; } get { return skillDescribe7; } }
        public int ChangeHero { set { this.changeHero = value; } get { return changeHero; } }
        public int SkillTuroId { set { this.skillTuroId = value; } get { return skillTuroId; } }
        public int SkillId { set { this.skillId = value; } get { return skillId; } }
        public int NormalTuroId { set { this.normalTuroId = value; } get { return normalTuroId; } }
        public int NormalId { set { this.normalId = value; } get { return normalId; } }
        public string MusicSkill { set { this.musicSkill = value; } get { return musicSkill; } }
        public string MusicNormal { set { this.musicNormal = value; } get { return musicNormal; } }
        public string ShatterDesc { set { this.shatterDesc = value; } get { return shatterDesc; } }
        public int ImagePic { set { this.imagePic = value; } get { return imagePic; } }
        #endregion
    }
    /// <summary>
    /// This is the parsed form of one '|'-separated stat string. Values are set only by the
    /// constructor and exposed read-only, so each instance is fixed once built.
    /// </summary>
    public class HeroProperty
    {
        /// <summary>
        /// The fields default to 0, which is also what missing or unparsable parts leave.
        /// </summary>
        private int hp;
        private int att;
        private int def;
        private int speed;
        private int skillId;
        public HeroProperty(string property)
        {
            // Null input returns at once, giving an object with all five values at 0.
            if(property == null)
            {
                return;
            }
            // Parts map by position: 0 is hp, 1 is att, 2 is def, 3 is speed and 4 is skillId.
            string[] ss = Regex.Split(property, @"\|");
            // The loop runs over every part, but the switch has no case past 4, so extra parts are
            // skipped without error.
            for (int i = 0; i < ss.Length; i++)
            {
                switch (i)
                {
                    case 0:
                        // TryParse writes 0 when it fails, so a bad part sets that value to 0
                        // rather than throwing.
                        int.TryParse(ss[0], out hp);
                        break;
                    case 1:
                        int.TryParse(ss[1], out att);
                        break;
                    case 2:
                        int.TryParse(ss[2], out def);
                        break;
                    case 3:
                        int.TryParse(ss[3], out speed);
                        break;
                    case 4:
                        // Only a fifth part sets skillId, so four-part strings leave it at 0.
                        int.TryParse(ss[4], out skillId);
                        break;
                }
            }
        }
        public int Hp
        {
            get { return hp; }
        }
        public int Att
        {
            get { return att; }
        }
        public int Def
        {
            get { return def; }
        }
        public int Speed
        {
            get { return speed; }
        }
        public int SkillId
        {
            get { return skillId; }
        }
    }
}
