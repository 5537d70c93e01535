/*
 * Drives the main menu through the frame loop and checks what each button leaves behind: the saved
 * mode preference, the time scale, the global mode flags, the requested scene, the loading panel
 * and the clips played. The Menu helper builds a scene and steps one frame so its start logic has
 * run before a test presses anything.
 */
using UnityEngine;
using Xunit;

public class MenuTests
{
    static MenuScene Menu()
    {
        var scene = new MenuScene();
        FrameLoop.Step();
        return scene;
    }

    [Fact]
    public void Start_resets_the_mode_pref_and_unpauses()
    {
        // The preference and time scale are changed before the first frame is stepped, so the
        // scene's start logic sees 1 and 0 and must put them back to 0 and 1.
        var scene = new MenuScene();
        PlayerPrefs.SetInt("modeSelection", 1);
        Time.timeScale = 0;
        FrameLoop.Step();
        Assert.Equal(0, PlayerPrefs.GetInt("modeSelection"));
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void Challenge_sets_the_flags_and_loads_level_selection_at_once()
    {
        MenuScene scene = Menu();
        scene.Menu.chalangemod();
        Assert.True(GlobalScripts.modeSelection);
        Assert.False(GlobalScripts.isFreeMode);
        Assert.Equal("level selection_323", FrameLoop.SceneRequested);
        Assert.False(scene.Loading.activeSelf);
        Assert.Single(scene.Audio.PlayedClips);
    }

    [Fact]
    public void Free_mode_shows_loading_and_loads_the_next_scene_after_10s_while_ads_are_not_purchased()
    {
        MenuScene scene = Menu();
        scene.Menu.ButtonNexLevel();
        Assert.False(GlobalScripts.modeSelection);
        Assert.True(GlobalScripts.isFreeMode);
        Assert.True(scene.Loading.activeSelf);
        Assert.Single(scene.Audio.PlayedClips);
        // After 9.9 s no scene is requested yet; another 0.2 s takes the total past 10 s, when
        // "PrewScene" is requested.
        FrameLoop.Run(9.9f);
        Assert.Null(FrameLoop.SceneRequested);
        FrameLoop.Run(0.2f);
        Assert.Equal("PrewScene", FrameLoop.SceneRequested);
    }

    [Fact]
    public void Free_mode_loads_the_next_scene_at_once_when_ads_are_purchased()
    {
        MenuScene scene = Menu();
        // The purchase flag is static, so the finally block sets it back to false for the tests
        // that follow.
        Elnovexlocal.Ads_purchase = true;
        try
        {
            scene.Menu.ButtonNexLevel();
            FrameLoop.Step();
            Assert.Equal("PrewScene", FrameLoop.SceneRequested);
        }
        finally
        {
            Elnovexlocal.Ads_purchase = false;
        }
    }

    [Fact]
    public void Back_loads_the_build_index_below_and_arrow_keys_sound_the_button()
    {
        MenuScene scene = Menu();
        scene.Menu.OnBtnBack();
        // The expected name is the loaded build index minus one, turned into a string.
        Assert.Equal((Application.loadedLevel - 1).ToString(), FrameLoop.SceneRequested);
        FrameLoop.Step();
        Assert.Single(scene.Audio.PlayedClips);
        // Each arrow press and its frame adds one clip, taking the count from 1 to 2 and then to
        // 3.
        FrameLoop.Press(KeyCode.RightArrow);
        FrameLoop.Step();
        Assert.Equal(2, scene.Audio.PlayedClips.Count);
        FrameLoop.Press(KeyCode.LeftArrow);
        FrameLoop.Step();
        Assert.Equal(3, scene.Audio.PlayedClips.Count);
        Assert.All(scene.Audio.PlayedClips, clip => Assert.Same(scene.Menu.buttonSound, clip));
    }
}
