/*
 * Binds the generic pooled page to LeaderboardScoreData items, adding no members of its own.
 */
using UnityEngine;

public class LeaderboardPage : GUI3DPooledPage<LeaderboardScoreData, LeaderboardPage>
{

}
