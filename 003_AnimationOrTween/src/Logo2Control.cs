/*
 * Startup controller for the logo scene. Awake sets the localization language. Start limits
 * auto-rotation to the two landscape orientations, then either shows the second logo for
 * RetainTime seconds before calling EnterGame or calls EnterGame at once. EnterGame instantiates
 * the GameMain prefab from Resources and switches to the Login scene.
 */
using System.Net.Sockets;
using UnityEngine;

public class Logo2Control : MonoBehaviour
{
    public float RetainTime;
    public GameObject Logo2Tex;

    public bool HasLogo2;

    private bool m_isDrawGUI;
    // Use this for initialization
    void Awake()
    {
        Localization.language = "Chinese";
    }

    void Start()
    {
        Screen.orientation = ScreenOrientation.AutoRotation;
        Screen.autorotateToLandscapeLeft = true;
        Screen.autorotateToLandscapeRight = true;
        Screen.autorotateToPortrait = false;
        Screen.autorotateToPortraitUpsideDown = false;
        if (HasLogo2)
        {
            Logo2Tex.SetActive(true);
            // Invoke finds EnterGame by its name string, so renaming the method breaks the delayed
            // start without a compile error.
            Invoke("EnterGame", RetainTime);
        }
        else
        {
            EnterGame();
        }
    }
    public void EnterGame()
    {
        Instantiate(Resources.Load("GameMain"));
        SceneSwitcher.SwitchToScene("Login");
    }

    /// <summary>
    /// Same steps as EnterGame, but it first sets Time.timeScale to 1.
    /// </summary>
    void EditorGoLogin()
    {
        Time.timeScale = 1.0f;
        Instantiate(Resources.Load("GameMain"));
        SceneSwitcher.SwitchToScene("Login");
    }

}
