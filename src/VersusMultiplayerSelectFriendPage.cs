/*
 * Pooled page type that holds VersusFriendData items for the friend slider.
 */
using UnityEngine;

public class VersusMultiplayerSelectFriendPage : GUI3DPooledPage<VersusFriendData, VersusMultiplayerSelectFriendPage>
{
}
