/*
 * Declares the shared value types of the 3D GUI: a parameterless FadeDone callback, the
 * GUI3DSkinType ids that name each skin sprite, and small enums for scale adjustment, fonts, and
 * text and object justification. The skin ids are plain ints with explicit jumps. A skin is
 * identified by its number, not by its place in the list, and inserting a member inside an
 * implicit run shifts every later value in that run.
 */
using UnityEngine;

public delegate void FadeDone();

public enum GUI3DSkinType
{
	None = -1,
	
    /// <summary>
    /// Values 0–2 are listed out of order, and 3 and 6 have no name. Implicit numbering resumes
    /// after Exclamation = 7, so LetterF is 8.
    /// </summary>
    Hud = 2,
    Flag = 0,
    Crown = 1,
    PauseButton = 4,
    Frame = 5,
    Exclamation = 7,
    LetterF,
    LetterR,
    LetterE,
    LetterD,
    Button_Type1,
    Menu_Back,
    SidePanel,
	Splash_Logo,
	Splash_Background,
	Splash_Fred,
	Icon_Play,
	Frame_Transparent,
	Title,
	Icon_Shop,
	Icon_Replay,
	Crater,
	Back_Button,
	Shop_Item_Upg_Bg,
	Shop_Item_Upg_Cost_Bg,
	Postmortem_Icon,
	Skully_Icon_Small,
	Item_Title_Bg,
	Tab,
	Frame_Dark,
	Close_Button,
	Frame_Shadow,
	Health,
	Meteor_Icon,
	Shield_Icon,
	Slow_Motion_Icon,
	Upgrade_Meter,
	Skullies_Icon_1,
	Skullies_Icon_2,
	Skullies_Icon_3,
	Skullies_Icon_4,
	Skullies_Icon_5,
	Skullies_Icon_6,
	Skullies_Icon_100,
	Drag_Icon,
	HeadStart_Icon,
	Portal_Icon,
	Resurrect_Icon,
	Treasure_Icon,
	LuckyCharm_Icon,
	Fred_Icon,
	Frame_Type2,
	Easy_Button,
	Normal_Button,
	Hard_Button,
	Nightmare_Button,
	Play_Button,
	Grimmy_Easy,
	Grimmy_Normal,
	Grimmy_Hard,
	Grimmy_Nightmare,
    Osama_Icon,
    Fred_Big_Picture,
    Osama_Big_Picture,
	Vampire_Icon,
	Vampire_Big,
	Emotika_Icon,
	Emotika_Big,
	Gadafi_Icon,
	Gadafi_Big,
	Justin_Icon,
	Justin_Big,
	Outrageous_Icon,
	Outrageous_Big,
	Dummy_Icon,
	Dummy_Big,
	Lebron_Icon,
	Lebron_Big,
	MentalDude_Icon,
	MentalDude_Big,
	Zombie_Icon,
	Zombie_Big,
	MainMenu_Background,
	Gore_Icon,
	GameCenter_Icon,
	iCloud_Icon,
	Checbox,
	Green_Button,
	/// <summary>
	/// Green_Button before this is 89, so pinning Stats_Icon to 91 leaves 90 unnamed. The run then
	/// climbs to Splash_Background_Shop at 148.
	/// </summary>
	Stats_Icon = 91,
	Blurred_Paper,
	Large_Newspaper,
	News_Dummy,
    News_Fred,
    News_Gadafi,
    News_Justin,
    News_Ladygaga,
	News_Ladygaga_Android,
	News_Metal,
    News_Osama,
    News_ZombieFred,
    News_Vampire,
    News_MentalDude,
    Loading1,
    Loading2,
    Loading3,
    Scroll_Container,
    Scroll_Bar,
    Stamp,
    PowerBar,
    PowerFrame,
    Locked,
    Icon_RunningFred,
    Icon_Psychoban,
    Device_Horizontal_1,
    Device_Horizontal_2,
    Device_Vertical_1,
    Device_Vertical_2,
    Good,
    Landing,
    Twitter_Icon,
    Facebook_Icon,
    Frame_On,
    Frame_Off,
	Daily_Offer,
    News_Lebron,
    Background,
    MG_Psychoban,
    MG_FallingFred,
    MG_FallingFred_Z,
    MG_RunningFred,
    MoreGames,
    Glow,
    Shadow,
    TelveniaLogo,
    Empty_Button,
	Prefs_Icon,
	BackToMenu_Icon,
	Restart_Icon,
	Resume_Icon,
	LongButton,
	Settings_Icon,
	Telvenia_Icon,
    UseVehicleButton,
    VehicleProgressBar,
	Splash_Background_Demo,
	Splash_Background_Shop,

	/// <summary>
	/// A second block starts at 1045 and runs to store_star_icon at 1076, which makes
	/// norm_shop_tili_0 equal to 1077.
	/// </summary>
	shop_zuanshi_10=1045,
	shop_zuanshi_4=1046,
	shop_zuanshi_20=1047,
	shop_zuanshi_2=1048,
	BlueGhost,
	GUISkin3D_Invalid,
	Gold,
	Jetpack,
	LeaderboardBar,
	LeaderboardMyBar,
	RCG_InGame_4_uu_xx123,
	SelectLevel_Finger,
	SelectLevel_FingerShadow,
	SelectLevel_bgSelect,
	SelectLevel_bg_1,
	SelectLevel_star,
	SelectLevel_starShadow,
	ShengDanLaoRen,
	SmallMohuBack,
	Status,
	button_coin_tile_skull,
	chapter_exam_bg,
	fallsave,
	level_num_bg,
	lock_bg,
	norm_xuanguan_fuzhong5,
	shared_shield,
	shield,
	soft,
	star,
	starNull,
	store_star_icon,
	/// <summary>
	/// Digit d is norm_shop_tili_0 + d (StaminaManager).
	/// </summary>
	norm_shop_tili_0,
	/// <summary>
	/// Pinning 11 keeps this name on the digit rule. Digits 1–10 have no member names and exist
	/// only as casts; for example, norm_shop_tili_0 + 3 is 1080.
	/// </summary>
	norm_shop_tili_11 = norm_shop_tili_0 + 11,
}

public enum GUI3DAdjustScale {
	None,
	Stretch,
	StretchHorizontal,
	StretchVertical,
	StretchMaxToFitAspect,
	StretchMinToFitAspect,
	StretchAverageToFitAspect
};

/// <summary>
/// Only None is defined, so every font value here is 0.
/// </summary>
public enum GUI3DFontType {
	None,
};

public enum GUI3DTextAlign {
	JustifyTop,
	JustifyCenter,
	JustifyBottom
};

public enum GUI3DTextJustify {
	JustifyNone,
	JustifyLeft,
	JustifyRight,
	JustifyCenter,
	JustifyExpand
};

/// <summary>
/// Matches GUI3DTextJustify for values 0–3 but has no JustifyExpand (4).
/// </summary>
public enum GUI3DJustifyHorizontal {
	JustifyNone,
	JustifyLeft,
	JustifyRight,
	JustifyCenter
};

/// <summary>
/// Numbered differently from GUI3DTextAlign: Top is 2 here but 0 there, so casting Top from that
/// enum gives JustifyNone.
/// </summary>
public enum GUI3DJustifyVertical {
	JustifyNone,
	JustifyCenter,
	JustifyTop,
	JustifyBottom
};
