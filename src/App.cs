/*
 * Persistent root object that exposes the UI, resource and game managers through the static app
 * field and keeps level progress in PlayerPrefs under "level". Awake sets the instance before
 * Start loads the saved level, and each later scene with an index above 0 gets a fresh Game
 * object.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class App : MonoBehaviour
{
    public static App app;

    public UIMgr ui;
    public ResMgr res;
    public Game game;

    void Awake()
    {
        DontDestroyOnLoad(gameObject);
        app = this;
    }

    void Start()
    {
        LoadLevel();
    }

    void OnLevelWasLoaded(int level)
    {
        if (level > 0) {
            GameObject go = new GameObject("Game");
            go.name = "Game";
            game = go.AddComponent<Game>();
        }
    }

    public static void LoadLevel()
    {
        int currLevel = PlayerPrefs.GetInt("level", 0);
        // Saved value 0 maps to scene "level1", so the values 0 to 14 cover level1 to level15.
        string sceneName = "level" + (currLevel + 1);
        SceneManager.LoadScene(sceneName);
    }

    public static void AddLevel()
    {
        int levelCount = 15;
        int currLevel = PlayerPrefs.GetInt("level", 0);
        currLevel++;
        if (currLevel >= levelCount) {
            currLevel = 0;
        }
        PlayerPrefs.SetInt("level", currLevel);
        PlayerPrefs.Save();
    }

}
