// Stand-in for the leaderboard service, which can't be had here: each call prints what it would send
// or open.
using UnityEngine;

public class LeaderboardAndroid : MonoBehaviour
{
    public static LeaderboardAndroid Instance;

    void Awake()
    {
        Instance = this;
    }

    public void AddScoreToLeaderboard_Custom()
    {
        Debug.Log("leaderboard: score " + PlayerPrefs.GetInt("TopStar"));
    }

    public void ShowLeaderboardsUI()
    {
        Debug.Log("leaderboard: the board opens");
    }
}
