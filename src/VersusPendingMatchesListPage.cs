/*
 * Pooled page type that holds VersusMatchData items for the pending matches slider.
 */
using UnityEngine;

public class VersusPendingMatchesListPage : GUI3DPooledPage<VersusMatchData, VersusPendingMatchesListPage>
{
}
