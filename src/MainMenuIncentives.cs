using UnityEngine;

/// <summary>
/// Registers main-menu popups once in Awake and, on the first frame in IncentivesState, checks them
/// and shows a pending one or moves to "GoMainMenu".
/// </summary>
public class MainMenuIncentives : MonoBehaviour
{
    // Use this for initialization
    void Awake() 
	{

        // Set up before any incentive is registered; the field is not read again in this class.
        dailyRewardManager = new DailyRewardMgr();
		dailyRewardManager.InitDailyReward();
		
		IncentivesManager.AddIncentive(new	Incentive(	"RateUs",											// Id
														null,												// Id a seguir
														2,													// Prioridad
														0,													// Envio en intervalos de n partidas (0 esta save)
														1,													// Numero maximo de mensajes
														0,													// Numero de mensajes ya mostrados
														"RateUs",											// Popup a mostrar
														null,												// Titulo popup
														null,												// Texto popup
														0,													// Desplazamiento no aleatorio horizontal
														true,												// Desplazamiento aleatorio horizontal
														new	RateUsEvaluator(5,							// Evaluador
															1,
															1),
														null,												// Parámetros (se pasan al popup)
														null,												// Accion al pulsar boton positivo en popup (ej: transición)
														null,												// Handler al terminar la transición
														false));
		
		
		IncentivesManager.AddIncentive(new	Incentive(	"PendingEarnings",									// Id
														null,												// Id a seguir
														0,													// Prioridad
														0,													// Envio en intervalos de n partidas (0 esta save)
														0,													// Numero maximo de mensajes
														0,													// Numero de mensajes ya mostrados
														"PendingEarnings",									// Popup a mostrar
														null,												// Titulo popup
														null,												// Texto popup
														0,													// Desplazamiento no aleatorio horizontal
														true,												// Desplazamiento aleatorio horizontal
														new	PendingEarningsEvaluator(),					// Evaluador
														null,												// Parámetros (se pasan al popup)
														null,												// Accion al pulsar boton positivo en popup (ej: transición)
														null,												// Handler al terminar la transición
														false));
		
		// NewMob is only registered when startup info has already arrived by Awake, and the
		// current mob is passed to the popup.
		if(StartupInfoManager.StartupInfo != null && StartupInfoManager.StartupInfo.mobCurrent != null)
		{
			IncentivesManager.AddIncentive(new	Incentive(	"NewMob",											// Id
															null,												// Id a seguir
															21,													// Prioridad
															1,													// Envio en intervalos de n partidas (0 esta save)
															0,													// Numero maximo de mensajes
															0,													// Numero de mensajes ya mostrados
															"NewMobAvailable",									// Popup a mostrar
															null,												// Titulo popup
															null,												// Texto popup
															0,													// Desplazamiento no aleatorio horizontal
															true,												// Desplazamiento aleatorio horizontal
															new	NewMobAvailableEvaluator(),					// Evaluador
															new object[]{StartupInfoManager.StartupInfo.mobCurrent},	// Parámetros (se pasan al popup)
															"GoMob",											// Accion al pulsar boton positivo en popup (ej: transición)
															null,												// Handler al terminal la transición
															false));
		}
		
    }

	// Update is called once per frame
	void	Update()
	{
		// Runs once; firstUpdate keeps the check from repeating on later frames that stay in
		// IncentivesState.
		if(firstUpdate && MonoBehaviorSingleton<GUI3DManager>.Instance.TransitionManager.CurrentState == IncentivesState)
		{	
			// A pending incentive is shown with OnClose; otherwise the main menu follows.
			if(IncentivesManager.CheckForIncentive())
			{
				IncentivesManager.ShowCurrentIncentive(OnClose);
			}
			else
			{
				MonoBehaviorSingleton<GUI3DManager>.Instance.ExecuteTransition("GoMainMenu", false);
			}

			firstUpdate = false;
		}
	}

	/// <summary>
	/// Ok on GoMob, GoVersus or GoVersusPendingMatchesList first returns to the main menu and then
	/// runs that transition; any other transition runs directly with its callback. Not Ok chains to
	/// the next incentive.
	/// </summary>
	private void OnClose(GUI3DPopupManager.PopupResult res)
	{
		if(res == GUI3DPopupManager.PopupResult.Ok && IncentivesManager.LastIncentive != null && IncentivesManager.LastIncentive.TransitionToExecute != null)
		{
			if(IncentivesManager.LastIncentive.TransitionToExecute == "GoMob")
			{	
				MonoBehaviorSingleton<GUI3DManager>.Instance.ExecuteTransition("GoMainMenu", false);
				MonoBehaviorSingleton<GUI3DManager>.Instance.ExecuteTransition("GoMob", true);
			}
			else if(IncentivesManager.LastIncentive.TransitionToExecute == "GoVersus")
			{
				MonoBehaviorSingleton<GUI3DManager>.Instance.ExecuteTransition("GoMainMenu", false);
				MonoBehaviorSingleton<GUI3DManager>.Instance.ExecuteTransition("GoVersus", true);
			}
			else if(IncentivesManager.LastIncentive.TransitionToExecute == "GoVersusPendingMatchesList")
			{
				MonoBehaviorSingleton<GUI3DManager>.Instance.ExecuteTransition("GoMainMenu", false);
				MonoBehaviorSingleton<GUI3DManager>.Instance.ExecuteTransition("GoVersusPendingMatchesList", true);
			}
			else
			{
				MonoBehaviorSingleton<GUI3DManager>.Instance.ExecuteTransition(IncentivesManager.LastIncentive.TransitionToExecute, IncentivesManager.LastIncentive.TransitionEndCallback, false);
			}
		}
		else
		{
			if(IncentivesManager.CheckForIncentive())
			{
				IncentivesManager.ShowCurrentIncentive(OnClose);
			}
			else
			{
				MonoBehaviorSingleton<GUI3DManager>.Instance.ExecuteTransition("GoMainMenu", false);
			}
		}
	}
	
	private DailyRewardMgr dailyRewardManager;
	/// <summary>
	/// State name that triggers the first-frame check; can be changed in the inspector.
	/// </summary>
	public	string	IncentivesState				= "Incentives";
	private bool firstUpdate = true;
}
