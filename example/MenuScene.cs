// The mode-selection menu: its buttons and arrow keys are the commands.
using UnityEngine;

public class MenuScene : ExampleScene
{
    public readonly modeSelection_323 Menu;
    public readonly AudioSource Audio;
    public readonly GameObject Loading;

    /// <summary>
    /// Build index 1 is what Application.loadedLevel reports while this menu runs.
    /// </summary>
    public MenuScene() : base(1)
    {
        Loading = Make("Loading screen", null, Vector3.zero);
        // Inactive at the start; State shows whether a button turned it on.
        Loading.SetActive(false);
        Audio = Make<AudioSource>("Mode selection", null, Vector3.zero);
        Menu = Audio.gameObject.AddComponent<modeSelection_323>();
        // State counts every clip played on this AudioSource.
        Menu.buttonSound = new AudioClip { name = "Button" };
        Menu.loading = Loading;
    }

    public override string Commands => "challenge, free, back, right, left";

    public override bool Command(string[] words)
    {
        switch (words[0])
        {
            case "challenge": Menu.chalangemod(); break;
            case "free": Menu.ButtonNexLevel(); break;
            case "back": Menu.OnBtnBack(); break;
            case "right": Press(KeyCode.RightArrow); break;
            case "left": Press(KeyCode.LeftArrow); break;
            default: return false;
        }
        return true;
    }

    /// <summary>
    /// The key is registered for the next frame and one frame is stepped, so it is down during
    /// exactly that frame's Update calls and gone after.
    /// </summary>
    static void Press(KeyCode key)
    {
        FrameLoop.Press(key);
        FrameLoop.Step();
    }

    /// <summary>
    /// The scene shows none until the menu asks for a scene by name or by index.
    /// </summary>
    public override string State() =>
        "scene asked for: " + (FrameLoop.SceneRequested ?? "none") + "\n" +
        "loading screen: " + OnOff(Loading.activeSelf) + "\n" +
        "modeSelection: " + GlobalScripts.modeSelection + ", isFreeMode: " + GlobalScripts.isFreeMode +
        ", modeSelection pref: " + PlayerPrefs.GetInt("modeSelection") + "\n" +
        "sounds played: " + Audio.PlayedClips.Count;
}
