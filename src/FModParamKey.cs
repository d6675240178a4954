///<summary> Music播放common常量定义 </summary>
public class FModParamKey
{
    //Music播放common常量定义
    public const int  MUSIC_KEY0 = 0;
    /// <summary>
    /// Each music key equals its numeric suffix, from 0 to 15.
    /// </summary>
    public const int  MUSIC_KEY1 = 1;
    public const int  MUSIC_KEY2 = 2;
    public const int  MUSIC_KEY3 = 3;
    public const int  MUSIC_KEY4 = 4;
    public const int  MUSIC_KEY5 = 5;
    public const int  MUSIC_KEY6 = 6;
    public const int  MUSIC_KEY7 = 7;
    public const int  MUSIC_KEY8 = 8;
    public const int  MUSIC_KEY9 = 9;
    public const int  MUSIC_KEY10 = 10;
    public const int  MUSIC_KEY11 = 11;
    public const int  MUSIC_KEY12 = 12;
    public const int  MUSIC_KEY13 = 13;
    public const int  MUSIC_KEY14 = 14;
    public const int  MUSIC_KEY15 = 15;
    /// <summary>
    /// The ambient keys reuse the values 0 to 7 that the music keys also use, so a bare int does
    /// not show which set it belongs to.
    /// </summary>
    public const int  AMB_KEY0 = 0;
    public const int  AMB_KEY1 = 1;
    public const int  AMB_KEY2 = 2;
    public const int  AMB_KEY3 = 3;
    public const int  AMB_KEY4 = 4;
    public const int  AMB_KEY5 = 5;
    public const int  AMB_KEY6 = 6;
    public const int  AMB_KEY7 = 7;
    /// <summary>
    /// Event path strings under event:/ui/, one for each building screen.
    /// </summary>
    public const string E_MARKET = "event:/ui/ui_market";//市场
    public const string E_CASTLE = "event:/ui/ui_castle";//领地
    public const string E_TAVERN = "event:/ui/ui_tavern";//荒芜之地
    public const string E_COLLEGE = "event:/ui/ui_college";//学校
    public const string E_TERRITORY = "event:/ui/ui_territory";//领土
    public const string E_SMITHY = "event:/ui/ui_smithy";//神社
    public const string E_TREASURESHIP = "event:/ui/ui_treasureship";//宝箱
    /// <summary>
    /// Button event paths: one generic path, then one path for each equipment slot (weapon,
    /// accessory, corselet, shoes).
    /// </summary>
    public const string E_BTN_BUTTON="event:/ui/ui_button";
    public const string E_BTN_WEAPON="event:/ui/ui_button_weapon";
    public const string E_BTN_ACCESSORY="event:/ui/ui_button_accessory";
    public const string E_BTN_CORSELET="event:/ui/ui_button_corselet";
    public const string E_BTN_SHOES="event:/ui/ui_button_shoes";
}
