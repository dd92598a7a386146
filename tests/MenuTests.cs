/*
 * Runs the Loading and Menu scenes and checks scene changes, button clicks through Play.Run, the
 * logo's turn, and the music and volume controllers. The music checks rely on one
 * MusicPlaylistManager carried across loads and on its clip list wrapping in order.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;
using static Game;

public class MenuTests
{
    [Fact]
    public void TheLoadingScreenStaysASecondAndAHalfThenLoadsTheMenu()
    {
        Start("Loading");
        Frames(90);
        // At 90 frames the loading screen is still up and two frames later Menu is active, a
        // second and a half at sixty frames a second.
        Assert.Equal("Loading", Scene);
        Frames(2);
        Assert.Equal("Menu", Scene);
    }

    [Fact]
    public void EachMenuButtonDoesItsJob()
    {
        Start("Menu");
        Frames(1);
        Play.Run(new[] { "click", "SinglePlayer" });
        Assert.Equal("Level1", Scene);
        Start("Menu");
        Play.Run(new[] { "click", "Coop" });
        Assert.Equal("Coop", Scene);
        Start("Menu");
        Play.Run(new[] { "click", "Exit" });
        Assert.True(Host.Quit);
    }

    [Fact]
    public void AClickOnEmptySpaceGivesTheSelectionBack()
    {
        Start("Menu");
        Frames(1);
        // A click with no target name leaves nothing selected, and the menu puts SinglePlayer
        // back.
        Play.Run(new[] { "click" });
        Assert.Equal("SinglePlayer", EventSystem.current.currentSelectedGameObject.name);
    }

    [Fact]
    public void TheLogoTurnsItsSpeedEachSecond()
    {
        Start("Menu");
        Frames(60);
        // After 60 frames the z angle is 45 to one decimal place.
        Assert.Equal(45, Named("Logo").transform.rotation.eulerAngles.z, 1);
    }

    [Fact]
    public void OneMusicPlayerGoesOnAcrossScenes()
    {
        Start("Menu");
        Frames(1);
        var music = MusicPlaylistManager.Instance;
        Play.Run(new[] { "click", "SinglePlayer" });
        Frames(1);
        Assert.True(music.audioSource.isPlaying);
        UnityEngine.SceneManagement.SceneManager.LoadScene("Menu");
        Frames(2);
        Assert.Equal("Menu", Scene);
        // Single fails unless exactly one MusicPlaylistManager is live, and it must be the first
        // one.
        Assert.Same(music, Host.Live().Select(o => o.GetComponent<MusicPlaylistManager>()).Single(m => m != null));
    }

    [Fact]
    public void ThePlaylistPlaysClipsInTurnAndWraps()
    {
        Start("Menu");
        var music = Find<MusicPlaylistManager>();
        var played = new System.Collections.Generic.List<AudioClip>();
        for (int i = 0; i < 900; i++)
        {
            Frames(1);
            if (played.LastOrDefault() != music.audioSource.clip) played.Add(music.audioSource.clip);
        }
        Assert.True(played.Count > 3);
        for (int i = 1; i < played.Count; i++)
        {
            // Each recorded clip must be the one after the previous in musicbg, index modulo 3, so
            // the third wraps to the first.
            Assert.Same(music.musicbg[(System.Array.IndexOf(music.musicbg, played[i - 1]) + 1) % 3], played[i]);
        }
    }

    [Fact]
    public void TheListenerVolumeFollowsTheSoundLevel()
    {
        Start("Menu");
        Frames(1);
        Assert.Equal(0.5f, AudioListener.volume);
        Find<SoundGameController>().GlobalGameSoundLevel = 0.2f;
        Frames(1);
        Assert.Equal(0.2f, AudioListener.volume);
    }
}
