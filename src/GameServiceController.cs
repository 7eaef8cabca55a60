using UnityEngine;
using GameServices;

/// <summary>
/// Sign-in to the games service. A successful sign-in is remembered in PlayerPrefs, so the game
/// signs in again on its next start.
/// </summary>
public static class GameServiceController
{
    const string prefsKey = "play_game_services";

    public static void ConfigService()
    {
        GameService.Configure();
    }

    public static void Login()
    {
        GameService.SignIn(OnLogin);
    }

    static void OnLogin(bool _success)
    {
        Debug.Log("GameServiceController: signed in " + _success);

        if (_success) PlayerPrefs.SetInt(prefsKey, 1);
    }
}
