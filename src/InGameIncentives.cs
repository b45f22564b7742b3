using UnityEngine;

/// <summary>
/// Registers the in-game hints with IncentivesManager and decides, each time the GUI enters
/// IncentivesState, whether to skip past the shop, wait on an interstitial, show a hint, or move on
/// with "GoNext".
/// </summary>
public class InGameIncentives : MonoBehaviour
{	
	/// <summary>
	/// Priority values passed to each Incentive; how IncentivesManager orders them is decided
	/// there, not here.
	/// </summary>
	private	const	int	PRIORITY_UNIQUE			= 1;
	private	const	int	PRIORITY_MISSION		= 2;
	private	const	int	PRIORITY_INTERSTICIAL	= 3;
	private	const	int	PRIORITY_LOCATION		= 4;
	
	/// <summary>
	/// Not read anywhere in this class; the interstitial gate uses PLAYS_COUNT_FOR_INTERSTITIAL
	/// instead.
	/// </summary>
	private const 	int LEVEL_FOR_INTERSTITIAL	= 5;
	/// <summary>
	/// An interstitial is due once at least this many plays have passed since the last one, so with
	/// 5 it fires at plays 5, 10, 15 counting from Start.
	/// </summary>
	private	const	int	PLAYS_COUNT_FOR_INTERSTITIAL	=	5;
	/// <summary>
	/// Seconds, measured on realtimeSinceStartup, that Update waits on an interstitial before
	/// forcing "GoNext" on its own.
	/// </summary>
	private const	float	TimeOut					= 5.0f;

	/// <summary>
	/// Shared by the DarkTunnels evaluator and the shop tab callback so both refer to the same
	/// world id.
	/// </summary>
	private	const	int	DARK_TUNNELS_WORLD_ID		= 5001;

	/// <summary>
	/// Amount reported by OnSuccess, held until OnSpendSuccess credits it and resets it to zero.
	/// </summary>
	private	int		count;
	
	/// <summary>
	/// Previous GUI state, compared on the next change to see whether the player is coming back
	/// from the shop.
	/// </summary>
	private	string	lastState 						= "";
	/// <summary>
	/// Baseline play count used for interstitial spacing; set in Start and moved forward each time
	/// an interstitial is granted.
	/// </summary>
	private	int		playsCount;
	/// <summary>
	/// While true, Update counts down TimeOut and then advances the GUI itself.
	/// </summary>
	private	bool	waitingInterstitial;	// Interstitial feature
	private	float	lastTime;			// Interstitial feature
	
	/// <summary>
	/// Name of the GUI state that triggers the incentive check; set in the inspector, and left
	/// empty it only matches an empty state name.
	/// </summary>
	public	string	IncentivesState 				= "";
	
    // Use this for initialization
    void Start() 
	{
		// Subscribed here and never removed in this class, so the handler lives as long as the
		// transition manager holds it.
		MonoBehaviorSingleton<GUI3DManager>.Instance.TransitionManager.OnChangeState 	+= OnChangeState;
		
		// Title and text are localized once here, so a language change after Start does not update
		// these hints.
		IncentivesManager.AddIncentive(new	Incentive(	"HowToUseMagnet",									// Id
														null,												// Id a seguir
														PRIORITY_UNIQUE,									// Prioridad
														1,													// Envio en intervalos de n partidas (0 esta save)
														1,													// Numero maximo de mensajes
														0,													// Numero de mensajes ya mostrados
														"InfoPopup",										// Popup a mostrar
														GUI3DLocalization.Instance.GetText("Popups", "HowToUseMagnetTitle", "!BAD_TEXT!"),		// Titulo popup
														GUI3DLocalization.Instance.GetText("Popups", "HowToUseMagnet", "!BAD_TEXT!"),				// Texto popup
														0,													// Desplazamiento no aleatorio horizontal
														true,												// Desplazamiento aleatorio horizontal
														new	ShopItemUpgradeLevelEvaluator(106, 1, 1, false),	// Evaluador
														new object[]	{	"ShopHDIcons", "Magnet" },			// Parametros (se pasan al popup)
														null,												// Accion al pulsar boton positivo en popup (ej: transición)
														null,												// Handler al terminar la transición
														true));
		
		// A maximum of 0 is used here and on other repeating hints, unlike the one-shot hints that
		// pass 1; what 0 means is up to IncentivesManager.
		IncentivesManager.AddIncentive(new	Incentive(	"AdrenalineBonusExplanation",						// Id
														null,												// Id a seguir
														PRIORITY_UNIQUE,									// Prioridad
														1,													// Envio en intervalos de n partidas (0 esta save)
														0,													// Numero maximo de mensajes
														0,													// Numero de mensajes ya mostrados
														"InfoPopup",										// Popup a mostrar
														GUI3DLocalization.Instance.GetText("Popups", "AdrenalineBonusExplanationTitle", "!BAD_TEXT!"),		// Titulo popup
														GUI3DLocalization.Instance.GetText("Popups", "AdrenalineBonusExplanation", "!BAD_TEXT!"),			// Texto popup
														0,													// Desplazamiento no aleatorio horizontal
														true,												// Desplazamiento aleatorio horizontal
														new	AdrenalineBonusCapEvaluator(3, 3),				// Evaluador
														new object[]	{	"Objects", "BonusCap_Icon", 0.5f },	// Parámetros (se pasan al popup)
														null,												// Accion al pulsar boton positivo en popup (ej: transición)
														null,												// Handler al terminar la transición
														true));
		
		// Positive button runs "GoShop", and the handler then opens a shop tab with something
		// affordable in skullies.
		IncentivesManager.AddIncentive(new	Incentive(	"LotsOfSkullies",									// Id
														null,												// Id a seguir
														PRIORITY_UNIQUE,									// Prioridad
														1,													// Envio en intervalos de n partidas (0 esta save)
														1,													// Numero maximo de mensajes
														0,													// Numero de mensajes ya mostrados
														"InfoPopup",										// Popup a mostrar
														GUI3DLocalization.Instance.GetText("Popups", "LotsOfSkulliesTitle", "!BAD_TEXT!"),		// Titulo popup
														GUI3DLocalization.Instance.GetText("Popups", "LotsOfSkullies", "!BAD_TEXT!"),				// Texto popup
														0,													// Desplazamiento no aleatorio horizontal
														true,												// Desplazamiento aleatorio horizontal
														new	LotsOfSkulliesEvaluator(2000, false),			// Evaluador
														new object[]	{	"MainMenu_Icons", "Shop" },		// Parámetros (se pasan al popup)
														"GoShop",											// Accion al pulsar boton positivo en popup (ej: transición)
														OnShopTransitionEndSwitchToTabWithSomethingToBuyInSkullies,		// Handler al terminar la transición
														false));
		
		// Same evaluator as the skullies hint with the flag set to true and a threshold of 5,
		// paired with the bucks icon and bucks tab.
		IncentivesManager.AddIncentive(new	Incentive(	"LotsOfBucks",										// Id
														null,												// Id a seguir
														PRIORITY_UNIQUE,									// Prioridad
														1,													// Envio en intervalos de n partidas (0 esta save)
														1,													// Numero maximo de mensajes
														0,													// Numero de mensajes ya mostrados
														"InfoPopup",										// Popup a mostrar
														GUI3DLocalization.Instance.GetText("Popups", "LotsOfBucksTitle", "!BAD_TEXT!"),		// Titulo popup
														GUI3DLocalization.Instance.GetText("Popups", "LotsOfBucks", "!BAD_TEXT!"),				// Texto popup
														0,													// Desplazamiento no aleatorio horizontal
														true,												// Desplazamiento aleatorio horizontal
														new	LotsOfSkulliesEvaluator(5, true),				// Evaluador
														new object[]	{	"Objects", "Hard_Cash_Icon" },		// Parámetros (se pasan al popup)
														"GoShop",											// Accion al pulsar boton positivo en popup (ej: transición)
														OnShopTransitionEndSwitchToTabWithSomethingToBuyInBucks,		// Handler al terminar la transición
														false));

		IncentivesManager.AddIncentive(new	Incentive(	"LeaveGrimmyBehind",								// Id
														null,												// Id a seguir
														PRIORITY_UNIQUE,									// Prioridad
														1,													// Envio en intervalos de n partidas (0 esta save)
														0,													// Numero maximo de mensajes
														0,													// Numero de mensajes ya mostrados
														"InfoPopup",										// Popup a mostrar
														GUI3DLocalization.Instance.GetText("Popups", "LeaveGrimmyBehindTitle", "!BAD_TEXT!"),		// Titulo popup
														GUI3DLocalization.Instance.GetText("Popups", "LeaveGrimmyBehind", "!BAD_TEXT!"),				// Texto popup
														0,													// Desplazamiento no aleatorio horizontal
														true,												// Desplazamiento aleatorio horizontal
														new	LeaveGrimmyBehindEvaluator(),					// Evaluador
														new object[]	{	"Hints", "Icon_Speed" },			// Parámetros (se pasan al popup)
														null,												// Accion al pulsar boton positivo en popup (ej: transición)
														null,												// Handler al terminar la transición
														false));
		
		IncentivesManager.AddIncentive(new	Incentive(	"SprintIncentive",									// Id
														null,												// Id a seguir
														PRIORITY_UNIQUE,									// Prioridad
														1,													// Envio en intervalos de n partidas (0 esta save)
														0,													// Numero maximo de mensajes
														0,													// Numero de mensajes ya mostrados
														"InfoPopup",										// Popup a mostrar
														GUI3DLocalization.Instance.GetText("Popups", "SprintIncentiveTitle", "!BAD_TEXT!"),			// Titulo popup
														GUI3DLocalization.Instance.GetText("Popups", "SprintIncentive", "!BAD_TEXT!"),				// Texto popup
														0,													// Desplazamiento no aleatorio horizontal
														true,												// Desplazamiento aleatorio horizontal
														new	SprintIncentiveEvaluator(),						// Evaluador
														new object[]	{	"Hints", "Icon_Speed" },			// Parámetros (se pasan al popup)
														null,												// Accion al pulsar boton positivo en popup (ej: transición)
														null,												// Handler al terminar la transición
														false));
		
		IncentivesManager.AddIncentive(new	Incentive(	"BuySkullyMultiplier",								// Id
														null,												// Id a seguir
														PRIORITY_UNIQUE,									// Prioridad
														1,													// Envio en intervalos de n partidas (0 esta save)
														1,													// Numero maximo de mensajes
														0,													// Numero de mensajes ya mostrados
														"InfoPopup",										// Popup a mostrar
														GUI3DLocalization.Instance.GetText("Popups", "BuySkullyMultiplierTitle", "!BAD_TEXT!"),		// Titulo popup
														GUI3DLocalization.Instance.GetText("Popups", "BuySkullyMultiplier", "!BAD_TEXT!"),			// Texto popup
														0,													// Desplazamiento no aleatorio horizontal
														true,												// Desplazamiento aleatorio horizontal
														new	ShopItemUpgradeLevelEvaluator(110, 0, 0, true),	// Evaluador
														new object[]	{	"ShopHDIcons", "SkullyUpgrade" },	// Parámetros (se pasan al popup)
														"GoShop",											// Accion al pulsar boton positivo en popup (ej: transición)
														OnShopTransitionEndSwitchToSkullyMultiplier,		// Handler al terminar la transición
														false));
		
		IncentivesManager.AddIncentive(new	Incentive(	"ChangeDifficultyIncentive",						// Id
														null,												// Id a seguir
														PRIORITY_UNIQUE,									// Prioridad
														1,													// Envio en intervalos de n partidas (0 esta save)
														1,													// Numero maximo de mensajes
														0,													// Numero de mensajes ya mostrados
														"InfoPopup",										// Popup a mostrar
														GUI3DLocalization.Instance.GetText("Popups", "ChangeDifficultyIncentiveTitle", "!BAD_TEXT!"),		// Titulo popup
														GUI3DLocalization.Instance.GetText("Popups", "ChangeDifficultyIncentive", "!BAD_TEXT!"),			// Texto popup
														0,													// Desplazamiento no aleatorio horizontal
														true,												// Desplazamiento aleatorio horizontal
														new	ChangeDifficultyEvaluator(),					// Evaluador
														new object[]	{	"InGameMenu", "Difficulty" },		// Parámetros (se pasan al popup)
														null,												// Accion al pulsar boton positivo en popup (ej: transición)
														null,												// Handler al terminar la transición
														false));
		
		// Unlike every other entry, this one starts with 3 messages already counted as shown.
		IncentivesManager.AddIncentive(new	Incentive(	"TagMission",										// Id
														null,												// Id a seguir
														PRIORITY_MISSION,									// Prioridad
														1,													// Envio en intervalos de n partidas (0 esta save)
														1,													// Numero maximo de mensajes
														3,													// Numero de mensajes ya mostrados
														"InfoPopup",										// Popup a mostrar
														GUI3DLocalization.Instance.GetText("Popups", "TaggedMissionTitle", "!BAD_TEXT!"),			// Titulo popup
														GUI3DLocalization.Instance.GetText("Popups", "TaggedMission", "!BAD_TEXT!"),				// Texto popup
														0,													// Desplazamiento no aleatorio horizontal
														true,												// Desplazamiento aleatorio horizontal
														new	TagMissionEvaluator(),							// Evaluador
														new object[]	{	"Objects", "Tagged_Mission" },		// Parámetros (se pasan al popup)
														null,												// Accion al pulsar boton positivo en popup (ej: transición)
														null,												// Handler al terminar la transición
														false));
		
		IncentivesManager.AddIncentive(new	Incentive(	"SnowballMission",									// Id
														null,												// Id a seguir
														PRIORITY_MISSION,									// Prioridad
														1,													// Envio en intervalos de n partidas (0 esta save)
														1,													// Numero maximo de mensajes
														0,													// Numero de mensajes ya mostrados
														"InfoPopup",										// Popup a mostrar
														GUI3DLocalization.Instance.GetText("Popups", "SnowballMissionTitle", "!BAD_TEXT!"),		// Titulo popup
														GUI3DLocalization.Instance.GetText("Popups", "SnowballMission", "!BAD_TEXT!"),			// Texto popup
														0,													// Desplazamiento no aleatorio horizontal
														true,												// Desplazamiento aleatorio horizontal
														new	ShopItemUpgradeLevelMissionEvaluator(103, 0, MissionDateType.ANY, null, VehicleType.Snowball),		// Evaluador
														new object[]	{	"ShopHDIcons", "Snowball" },		// Parámetros (se pasan al popup)
														"GoShop",											// Accion al pulsar boton positivo en popup (ej: transición)
														OnShopTransitionEndSwitchToSnowball,				// Handler al terminar la transición
														false));
		
		IncentivesManager.AddIncentive(new	Incentive(	"SnowmobileMission",								// Id
														null,												// Id a seguir
														PRIORITY_MISSION,									// Prioridad
														1,													// Envio en intervalos de n partidas (0 esta save)
														1,													// Numero maximo de mensajes
														0,													// Numero de mensajes ya mostrados
														"InfoPopup",										// Popup a mostrar
														GUI3DLocalization.Instance.GetText("Popups", "SnowmobileMissionTitle", "!BAD_TEXT!"),		// Titulo popup
														GUI3DLocalization.Instance.GetText("Popups", "SnowmobileMission", "!BAD_TEXT!"),			// Texto popup
														0,													// Desplazamiento no aleatorio horizontal
														true,												// Desplazamiento aleatorio horizontal
														new	ShopItemUpgradeLevelMissionEvaluator(104, 0, MissionDateType.ANY, null, VehicleType.Snowmobile),		// Evaluador
														new object[]	{	"ShopHDIcons", "Snowmobile" },		// Parámetros (se pasan al popup)
														"GoShop",											// Accion al pulsar boton positivo en popup (ej: transición)
														OnShopTransitionEndSwitchToSnowmobile,				// Handler al terminar la transición
														false));
		
		IncentivesManager.AddIncentive(new	Incentive(	"JetpackMission",									// Id
														null,												// Id a seguir
														PRIORITY_MISSION,									// Prioridad
														1,													// Envio en intervalos de n partidas (0 esta save)
														1,													// Numero maximo de mensajes
														0,													// Numero de mensajes ya mostrados
														"InfoPopup",										// Popup a mostrar
														GUI3DLocalization.Instance.GetText("Popups", "JetpackMissionTitle", "!BAD_TEXT!"),			// Titulo popup
														GUI3DLocalization.Instance.GetText("Popups", "JetpackMission", "!BAD_TEXT!"),				// Texto popup
														0,													// Desplazamiento no aleatorio horizontal
														true,												// Desplazamiento aleatorio horizontal
														new	ShopItemUpgradeLevelMissionEvaluator(101, 0, MissionDateType.ANY, null, VehicleType.Jetpack),		// Evaluador
														new object[]	{	"ShopHDIcons", "Jetpack" },		// Parámetros (se pasan al popup)
														"GoShop",											// Accion al pulsar boton positivo en popup (ej: transición)
														OnShopTransitionEndSwitchToJetpack,					// Handler al terminar la transición
														false));
		
		// Item 106 is also the item checked by the HowToUseMagnet hint and opened by
		// OnShopTransitionEndSwitchToMagnet.
		IncentivesManager.AddIncentive(new	Incentive(	"SkulliesMission",									// Id
														null,												// Id a seguir
														PRIORITY_MISSION,									// Prioridad
														1,													// Envio en intervalos de n partidas (0 esta save)
														1,													// Numero maximo de mensajes
														0,													// Numero de mensajes ya mostrados
														"InfoPopup",										// Popup a mostrar
														GUI3DLocalization.Instance.GetText("Popups", "SkulliesMissionTitle", "!BAD_TEXT!"),			// Titulo popup
														GUI3DLocalization.Instance.GetText("Popups", "SkulliesMission", "!BAD_TEXT!"),				// Texto popup
														0,													// Desplazamiento no aleatorio horizontal
														true,												// Desplazamiento aleatorio horizontal
														new	ShopItemUpgradeLevelMissionEvaluator(106, 0, MissionDateType.ANY,		// Evaluador
															new MissionType[]{MissionType.CollectSkullies,MissionType.CollectSkulliesCombo,MissionType.CollectSkulliesOnAir,MissionType.CollectSkulliesTreasureCave}, VehicleType.None),
														new object[]	{	"ShopHDIcons", "Magnet" },			// Parámetros (se pasan al popup)
														"GoShop",											// Accion al pulsar boton positivo en popup (ej: transición)
														OnShopTransitionEndSwitchToMagnet,					// Handler al terminar la transición
														false));
		
		IncentivesManager.AddIncentive(new	Incentive(	"LuckyBreakMission",								// Id
														null,												// Id a seguir
														PRIORITY_MISSION,									// Prioridad
														1,													// Envio en intervalos de n partidas (0 esta save)
														1,													// Numero maximo de mensajes
														0,													// Numero de mensajes ya mostrados
														"InfoPopup",										// Popup a mostrar
														GUI3DLocalization.Instance.GetText("Popups", "LuckyBreakMissionTitle", "!BAD_TEXT!"),		// Titulo popup
														GUI3DLocalization.Instance.GetText("Popups", "LuckyBreakMission", "!BAD_TEXT!"),			// Texto popup
														0,													// Desplazamiento no aleatorio horizontal
														true,												// Desplazamiento aleatorio horizontal
														new	ShopItemUpgradeLevelMissionEvaluator(108, 0, MissionDateType.ANY,		// Evaluador
															new MissionType[]{MissionType.GetLuckyBreak}, VehicleType.None),
														new object[]	{	"ShopHDIcons", "Luck" },			// Parámetros (se pasan al popup)
														"GoShop",											// Accion al pulsar boton positivo en popup (ej: transición)
														OnShopTransitionEndSwitchToLuckyBreak,				// Handler al terminar la transición
														false));
		
		IncentivesManager.AddIncentive(new	Incentive(	"WarpMission",										// Id
														null,												// Id a seguir
														PRIORITY_MISSION,									// Prioridad
														1,													// Envio en intervalos de n partidas (0 esta save)
														1,													// Numero maximo de mensajes
														0,													// Numero de mensajes ya mostrados
														"InfoPopup",										// Popup a mostrar
														GUI3DLocalization.Instance.GetText("Popups", "WarpMissionTitle", "!BAD_TEXT!"),				// Titulo popup
														GUI3DLocalization.Instance.GetText("Popups", "WarpMission", "!BAD_TEXT!"),					// Texto popup
														0,													// Desplazamiento no aleatorio horizontal
														true,												// Desplazamiento aleatorio horizontal
														new	ShopItemUpgradeLevelMissionEvaluator(105, 0, MissionDateType.ANY,		// Evaluador
															new MissionType[]{MissionType.TravelDistanceWarp}, VehicleType.None),
														new object[]	{	"ShopHDIcons", "WArp" },			// Parámetros (se pasan al popup)
														"GoShop",											// Accion al pulsar boton positivo en popup (ej: transición)
														OnShopTransitionEndSwitchToWarp,					// Handler al terminar la transición
														false));
		
		// These two mission hints pass default(MissionDateType) where the others pass
		// MissionDateType.ANY.
		IncentivesManager.AddIncentive(new	Incentive(	"BuyShieldsMission",								// Id
														null,												// Id a seguir
														PRIORITY_MISSION,									// Prioridad
														1,													// Envio en intervalos de n partidas (0 esta save)
														1,													// Numero maximo de mensajes
														0,													// Numero de mensajes ya mostrados
														"InfoPopup",										// Popup a mostrar
														GUI3DLocalization.Instance.GetText("Popups", "BuyShieldsMissionTitle", "!BAD_TEXT!"),		// Titulo popup
														GUI3DLocalization.Instance.GetText("Popups", "BuyShieldsMission", "!BAD_TEXT!"),			// Texto popup
														0,													// Desplazamiento no aleatorio horizontal
														true,												// Desplazamiento aleatorio horizontal
														new	ShopItemAmountMissionEvaluator(200, 0, default(MissionDateType),		// Evaluador
															new MissionType[]{MissionType.NearMiss, MissionType.TrapTriggered, MissionType.UseShield}, VehicleType.None),
														new object[]	{	"ShopHDIcons", "Shield" },			// Parámetros (se pasan al popup)
														"GoShop",											// Accion al pulsar boton positivo en popup (ej: transición)
														OnShopTransitionEndSwitchToShield,					// Handler al terminar la transición
														false));
		
		IncentivesManager.AddIncentive(new	Incentive(	"BuyEarlyStartMission",								// Id
														null,												// Id a seguir
														PRIORITY_MISSION,									// Prioridad
														1,													// Envio en intervalos de n partidas (0 esta save)
														1,													// Numero maximo de mensajes
														0,													// Numero de mensajes ya mostrados
														"InfoPopup",										// Popup a mostrar
														GUI3DLocalization.Instance.GetText("Popups", "BuyEarlyStartMissionTitle", "!BAD_TEXT!"),	// Titulo popup
														GUI3DLocalization.Instance.GetText("Popups", "BuyEarlyStartMission", "!BAD_TEXT!"),		// Texto popup
														0,													// Desplazamiento no aleatorio horizontal
														true,												// Desplazamiento aleatorio horizontal
														new	ShopItemAmountMissionEvaluator(201, 0, default(MissionDateType),		// Evaluador
															new MissionType[]{MissionType.ReachDistance}, VehicleType.None),
														new object[]	{	"ShopHDIcons", "HeadStart" },		// Parámetros (se pasan al popup)
														"GoShop",											// Accion al pulsar boton positivo en popup (ej: transición)
														OnShopTransitionEndSwitchToEarlyStart,				// Handler al terminar la transición
														false));
		
		IncentivesManager.AddIncentive(new	Incentive(	"BuyDarkTunnels",									// Id
														null,												// Id a seguir
														PRIORITY_UNIQUE,									// Prioridad
														1,													// Envio en intervalos de n partidas (0 esta save)
														1,													// Numero maximo de mensajes
														0,													// Numero de mensajes ya mostrados
														"InfoPopup",										// Popup a mostrar
														GUI3DLocalization.Instance.GetText("Popups", "BuyDarkTunnelsTitle", "!BAD_TEXT!"),		// Titulo popup
														GUI3DLocalization.Instance.GetText("Popups", "BuyDarkTunnelsText", "!BAD_TEXT!"),			// Texto popup
														0,													// Desplazamiento no aleatorio horizontal
														true,												// Desplazamiento aleatorio horizontal
														new	DarkTunnelsEvaluator(DARK_TUNNELS_WORLD_ID),	// Evaluador
														new object[]	{	"WorldsHDIcons", "Tunnels" },		// Parámetros (se pasan al popup)
														"GoShop",											// Accion al pulsar boton positivo en popup (ej: transición)
														OnShopTransitionEndSwitchToDarkTunnels,				// Handler al terminar la transición
														false));
		
		// Taken after registration so play counting for interstitials starts from the count at
		// scene start.
		playsCount	= ConfigParams.Instance.PlaysCount;
    }
	
	/// <summary>
	/// Reacts only when the new state equals IncentivesState; lastState is updated on every change
	/// so the shop check sees the state just left.
	/// </summary>
	private void	OnChangeState(string state)
	{
		if(state == IncentivesState)
		{
			// Clears any pending interstitial wait so an earlier timeout cannot fire a second
			// "GoNext".
			waitingInterstitial = false;

			// Coming back from the shop skips both ads and hints and goes straight on.
			if(lastState == "Shop")
			{
				MonoBehaviorSingleton<GUI3DManager>.Instance.ExecuteTransition("GoNext", true);
			}
			else if(MustShowInterstitial())
			{
				ShowFullScreenAd();
			}
			else
			{
				// At most one hint per visit; OnClose then either runs its transition or continues
				// with "GoNext".
				if(IncentivesManager.CheckForIncentive())
				{
					Debug.Log ("CHECK TRUE");
					IncentivesManager.ShowCurrentIncentive(OnClose);
				}
				else
				{
					Debug.Log ("CHECK FALSE");
					MonoBehaviorSingleton<GUI3DManager>.Instance.ExecuteTransition("GoNext", false);
				}
			}
		}

		lastState = state;
	}

	/// <summary>
	/// Only on Android and iOS, and only when startup info is loaded, not null and has
	/// interstitials enabled. A true result moves the baseline, so the next ad needs another full
	/// interval.
	/// </summary>
	private bool	MustShowInterstitial()
	{
		if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
		{
			if(	StartupInfoManager.IsStartupInfoAvailable() && StartupInfoManager.StartupInfo != null &&
				StartupInfoManager.StartupInfo.interstitialsEnabled && (ConfigParams.Instance.PlaysCount - playsCount >= PLAYS_COUNT_FOR_INTERSTITIAL))
			{	playsCount = ConfigParams.Instance.PlaysCount;
				return true;
			}
		}
				
		return false;
	}
	
	/// <summary>
	/// Starts only the timeout wait; Update later advances the GUI with "GoNext" once TimeOut has
	/// passed.
	/// </summary>
	private	void ShowFullScreenAd()
	{
		lastTime			= Time.realtimeSinceStartup;
		waitingInterstitial	= true;
	}

	private	void OnFullScreenAdSucceeded()
	{
		waitingInterstitial	= false;
	}
	
	/// <summary>
	/// On failure the visit falls back to the same hint-or-continue path that OnChangeState takes
	/// when no ad is due.
	/// </summary>
	private	void OnFullScreenAdFailed()
	{
		waitingInterstitial	= false;
		if(IncentivesManager.CheckForIncentive())
		{
			IncentivesManager.ShowCurrentIncentive(OnClose);
		}
		else
		{
			MonoBehaviorSingleton<GUI3DManager>.Instance.ExecuteTransition("GoNext", false);
		}
	}

	private	void	EarnReward()
	{
		GetTapPoints();
	}
	 
	
    private void SpendTapPoints() 
	{
		GUI3DPopupManager.Instance.ShowPopup("Processing");
		GetTapPoints();
	}
    
	
    // ------------------------------------------------
    private void GetTapPoints() 
	{
    }
		
    /// <summary>
    /// A non-zero value is announced through an event and kept for OnSpendSuccess; zero closes the
    /// popup as Cancel and continues through OnClose.
    /// </summary>
    private void OnSuccess (int value) 
	{
		count = value;
		if (count != 0)
		{
    		GameEventDispatcher.Dispatch(null,new OfferWallEarnCurrencyEvent(value));
		}
		else
		{
			GUI3DPopupManager.Instance.CloseCurrentPopup (GUI3DPopupManager.PopupResult.Cancel, OnClose);
		}
	}

    /// <summary>
    /// Credits the stored count to hard cash before the reward popup and then zeroes it, so the
    /// amount is only paid once.
    /// </summary>
    private void OnSpendSuccess (int value) 
	{
        GUI3DPopupManager.Instance.CloseCurrentPopup (GUI3DPopupManager.PopupResult.Cancel);
		if (count != 0)
		{
	        GameDataBase<GameData>.Instance.PlayerHardCash += count;
			GUI3DPopupManager.Instance.ShowPopup("OfferWallReward", OnCloseFullscreenAd, count);
			count = 0;
		}
		else
		{
			MonoBehaviorSingleton<GUI3DManager>.Instance.ExecuteTransition("GoNext", false);
		}

    }
	  
    private void OnCloseFullscreenAd(GUI3DPopupManager.PopupResult res)
	{
		MonoBehaviorSingleton<GUI3DManager>.Instance.ExecuteTransition("GoNext", false);
	}
	
	/// <summary>
	/// Closes the current popup first so the error popup replaces it, and its close also continues
	/// with "GoNext".
	/// </summary>
	private void OnError () 
	{
		GUI3DPopupManager.Instance.CloseCurrentPopup(GUI3DPopupManager.PopupResult.Cancel);
		GUI3DPopupManager.Instance.ShowPopup ("Error", GUI3DLocalization.Instance.GetText("Popups", "ErrorOccurred", "!BAD_TEXT!"), OnCloseFullscreenAd);
    }
    
	
	/// <summary>
	/// Only an Ok with a transition set runs that incentive's transition and end callback; anything
	/// else, including Cancel, continues with "GoNext".
	/// </summary>
	private void OnClose(GUI3DPopupManager.PopupResult res)
	{
		if(res == GUI3DPopupManager.PopupResult.Ok && IncentivesManager.LastIncentive != null && IncentivesManager.LastIncentive.TransitionToExecute != null)
		{
			MonoBehaviorSingleton<GUI3DManager>.Instance.ExecuteTransition(IncentivesManager.LastIncentive.TransitionToExecute, IncentivesManager.LastIncentive.TransitionEndCallback, false);
		}
		else
		{	MonoBehaviorSingleton<GUI3DManager>.Instance.ExecuteTransition("GoNext", false);
		}
	}
	
	/// <summary>
	/// Each shop callback opens its tab only if the transition reported success and the shop GUI
	/// instance exists.
	/// </summary>
	private void OnShopTransitionEndSwitchToSnowball(bool res)
	{
		if(res	&& MonoBehaviorSingletonGUI3D<ShopGUI>.Instance)
		{
			MonoBehaviorSingletonGUI3D<ShopGUI>.Instance.ShowTab(ShopGUI.ShopTab.Upgrades, 103);
		}
	}
	
	private void OnShopTransitionEndSwitchToSnowmobile(bool res)
	{
		if(res	&& MonoBehaviorSingletonGUI3D<ShopGUI>.Instance)
		{
			MonoBehaviorSingletonGUI3D<ShopGUI>.Instance.ShowTab(ShopGUI.ShopTab.Upgrades, 104);
		}
	}
	
	private void OnShopTransitionEndSwitchToJetpack(bool res)
	{
		if(res	&& MonoBehaviorSingletonGUI3D<ShopGUI>.Instance)
		{
			MonoBehaviorSingletonGUI3D<ShopGUI>.Instance.ShowTab(ShopGUI.ShopTab.Upgrades, 101);
		}
	}
	
	private void OnShopTransitionEndSwitchToMagnet(bool res)
	{
		if(res	&& MonoBehaviorSingletonGUI3D<ShopGUI>.Instance)
		{
			MonoBehaviorSingletonGUI3D<ShopGUI>.Instance.ShowTab(ShopGUI.ShopTab.Upgrades, 106);
		}
	}
	
	private void OnShopTransitionEndSwitchToLuckyBreak(bool res)
	{
		if(res	&& MonoBehaviorSingletonGUI3D<ShopGUI>.Instance)
		{
			MonoBehaviorSingletonGUI3D<ShopGUI>.Instance.ShowTab(ShopGUI.ShopTab.Upgrades, 108);
		}
	}
		
	private void OnShopTransitionEndSwitchToWarp(bool res)
	{
		if(res	&& MonoBehaviorSingletonGUI3D<ShopGUI>.Instance)
		{
			MonoBehaviorSingletonGUI3D<ShopGUI>.Instance.ShowTab(ShopGUI.ShopTab.Upgrades, 105);
		}
	}
		
	private void OnShopTransitionEndSwitchToShield(bool res)
	{
		if(res	&& MonoBehaviorSingletonGUI3D<ShopGUI>.Instance)
		{
			// Boost items 200 and 201 are the same ids the shield and early-start mission
			// evaluators check.
			MonoBehaviorSingletonGUI3D<ShopGUI>.Instance.ShowTab(ShopGUI.ShopTab.Boosts, 200);
		}
	}
	
	private void OnShopTransitionEndSwitchToEarlyStart(bool res)
	{
		if(res	&& MonoBehaviorSingletonGUI3D<ShopGUI>.Instance)
		{
			MonoBehaviorSingletonGUI3D<ShopGUI>.Instance.ShowTab(ShopGUI.ShopTab.Boosts, 201);
		}
	}
	
	private void OnShopTransitionEndSwitchToSkullyMultiplier(bool res)
	{
		if(res	&& MonoBehaviorSingletonGUI3D<ShopGUI>.Instance)
		{
			MonoBehaviorSingletonGUI3D<ShopGUI>.Instance.ShowTab(ShopGUI.ShopTab.Upgrades, 110);
		}
	}
		
	private void OnShopTransitionEndSwitchToTabWithSomethingToBuyInSkullies(bool res)
	{
		if(res	&& MonoBehaviorSingletonGUI3D<ShopGUI>.Instance)
		{
			MonoBehaviorSingletonGUI3D<ShopGUI>.Instance.ShowTabWithSomethingToBuyInSkullies();
		}
	}

	private void OnShopTransitionEndSwitchToTabWithSomethingToBuyInBucks(bool res)
	{
		if(res	&& MonoBehaviorSingletonGUI3D<ShopGUI>.Instance)
		{
			MonoBehaviorSingletonGUI3D<ShopGUI>.Instance.ShowTabWithSomethingToBuyInBucks();
		}
	}
	
	private void OnShopTransitionEndSwitchToDarkTunnels(bool res)
	{
		if(res	&& MonoBehaviorSingletonGUI3D<ShopGUI>.Instance)
		{
			MonoBehaviorSingletonGUI3D<ShopGUI>.Instance.ShowTab(ShopGUI.ShopTab.Worlds, DARK_TUNNELS_WORLD_ID);
		}
	}
	
	// Update is called once per frame
	void	Update()
	{
		// Uses unscaled real time, so the wait still ends while the game is paused or timeScale is
		// zero.
		if(	waitingInterstitial && ((Time.realtimeSinceStartup - lastTime) >= TimeOut))
		{
			 waitingInterstitial = false;
			 MonoBehaviorSingleton<GUI3DManager>.Instance.ExecuteTransition("GoNext", true);
		}
	}
}
