/*
 * Pooled page slider of VersusMatchData pages whose two refresh hooks are overridden to do
 * nothing.
 */
using UnityEngine;

public class VersusPendingMatchesListPageSlider : GUI3DPooledPageSlider<VersusMatchData, VersusPendingMatchesListPage>
{
	public override void OnRefresh()
	{}
	//------------------------------------------------------
	
	public override void OnPreRefresh()
	{}
};
