/*
 * Holds the names of the development scenes and loads them from menu buttons. Each OnClicked
 * handler passes one scene-name property to SceneManager.LoadScene, which by default replaces
 * every open scene. A scene must be in the build settings to load by name.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class DevelopmentMainMenuControl : MonoBehaviour
{
    public static string SceneMainMenu
    {
        get { return "Dev_MainMenu"; }
    }

    public static string SceneAuthenticate
    {
        get { return "Dev_Authentication"; }
    }

    public static string SceneItemGameRoom
    {
        get { return "Dev_ItemGameRoom"; }
    }

    public static string SceneMessageBox
    {
        get { return "Dev_MessageBoxScene";}
    }
    
    public static string SceneTutorialGameRoom 
    {
        get { return "Dev_TutorialGameRoom";}
    }

    public static string SceneRaceRewardAnimation
    {
        get { return "Dev_RaceRewardAnimation"; }
    }

    /// <summary>
    /// Builds a new list on each call, so callers may change it freely. It holds three names: main
    /// menu, authentication and item game room.
    /// </summary>
    public static List<string> GetDevelopmentScenes()
    {
        return new List<string>()
        {
            SceneMainMenu, SceneAuthenticate, SceneItemGameRoom
        };
    }

    public void OnClicked_Authenticate()
    {
        SceneManager.LoadScene(SceneAuthenticate);
    }

    public void OnClicked_ItemGameRoom()
    {
        SceneManager.LoadScene(SceneItemGameRoom);
    }

    public void OnClicked_TutorialGameRoom()
    {
        SceneManager.LoadScene(SceneTutorialGameRoom);
    }

    public void OnClicked_RaceRewardAnimation()
    {
        SceneManager.LoadScene(SceneRaceRewardAnimation);
    }

}
