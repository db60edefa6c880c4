/*
 * Starts the game API client in a persistent object, passes the user name and token that
 * GJAPIHelper.Users.GetFromWeb returns to GJAPI.Users.Verify, and, when verification reports back,
 * stores the result in a static flag and submits the total log count as a score if the round was
 * lost or scene index 2 is loaded.
 */
using UnityEngine;

public class GameJoltAPIManager : MonoBehaviour
{
    public int gameID;
    public string privateKey;
    public string userName;
    public string userToken;
    /// <summary>
    /// Static, so other scripts read it without a reference; each Awake resets it to false.
    /// </summary>
    public static bool userVerified;

    void Awake()
    {
        userVerified = false;
        //Awake is always called before any Start functions
        DontDestroyOnLoad(gameObject);

        GJAPI.Init(gameID, privateKey, true, 1);
        GJAPIHelper.Users.GetFromWeb(OnGetFromWeb);
    }
    void OnGetFromWeb(string name, string token)
    {
        GJAPI.Users.Verify(name, token);
    }
    void OnEnable()
    {
        // Removed again in OnDisable, so a disabled or destroyed object receives no verify
        // results.
        GJAPI.Users.VerifyCallback += OnVerifyUser;
    }
    void OnDisable()
    {
        GJAPI.Users.VerifyCallback -= OnVerifyUser;
    }
    void OnVerifyUser(bool success)
    {
        userVerified = success;
        // The count goes into the score text and, cast to uint, into the score value; addedScore
        // is set after each submission.
        if (userVerified && LogScript.lose)
        {
            GJAPI.Scores.Add(BillControllerScript.totalLogCount.ToString() + " Logs", (uint)BillControllerScript.totalLogCount, 0, string.Empty);
            AddScoreButton.addedScore = true;
        }
        if (userVerified && Application.loadedLevel == 2)
        {
            GJAPI.Scores.Add("The Golden Log (100)", (uint)BillControllerScript.totalLogCount, 0, string.Empty);
            AddScoreButton.addedScore = true;
        }
    }
}
