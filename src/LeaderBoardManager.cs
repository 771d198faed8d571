/*
 * Holds the best-score leaderboard identifier as a compile-time constant.
 */
using UnityEngine;

public static class LeaderBoardManager
{

  public const string leaderboard_best_score = "YOUR_LEADERBOARD_ID";

}
