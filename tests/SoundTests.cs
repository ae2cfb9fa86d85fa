/*
 * Checks music, ambient sound and the sound toggle by advancing EngineHost time and reading
 * AudioSource state. Music tests hand clips to the MusicPlayer singleton; the ambient and toggle
 * tests build their own scenes and fill private fields with Set. The toggle test restarts the
 * engine to see the choice come back from saved state.
 */
using System.Collections.Generic;
using SYMETRO.Sound;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class SoundTests : EngineTest
{
    /// <summary>
    /// Mono clip at 1000 samples per second, so its length in samples is seconds times 1000: 2 s
    /// gives 2000 samples.
    /// </summary>
    static AudioClip Clip(string name, float seconds) => AudioClip.Create(name, (int)(seconds * 1000), 1, 1000, false);

    // A song plays, a playlist cross-fades in on the other source and goes on to its next song.
    [Fact]
    public void MusicCrossFadesIntoThePlaylistAndGoesOnToTheNextSong()
    {
        AudioClip intro = Clip("intro", 5), first = Clip("first", 2), second = Clip("second", 2);
        MusicPlayer.Instance.SetSong(intro);
        // The player has at least two child sources; the cross-fade moves between sources[0] and
        // sources[1].
        var sources = MusicPlayer.Instance.GetComponentsInChildren<AudioSource>();
        EngineHost.Run(0.6f);
        // After 0.6 s the intro plays on the first source at volume 0.2.
        Assert.Equal((intro, true, 0.2f), (sources[0].clip, sources[0].isPlaying, sources[0].volume));

        MusicPlayer.Instance.SetPlaylist(new List<AudioClip> { first, second });
        // 0.26 s into the change the playlist's first song is on the second source; the two
        // volumes still sum to about 0.2 while the new one is partway up.
        EngineHost.Run(0.26f);
        Assert.Equal(first, sources[1].clip);
        Assert.InRange(sources[0].volume + sources[1].volume, 0.19f, 0.21f);
        Assert.InRange(sources[1].volume, 0.05f, 0.15f);
        // After the 2 s first song ends, the second plays on the first source at 0.2 and the other
        // source is silent.
        EngineHost.Run(2.3f);
        Assert.Equal((second, true, 0.2f), (sources[0].clip, sources[0].isPlaying, sources[0].volume));
        Assert.Equal(0f, sources[1].volume);
    }

    // The ambient sound comes after its random delay and starts over when its survivor is hurt.
    [Fact]
    public void AmbientSoundWaitsItsDelayAndStartsOverWhenTheSurvivorIsHurt()
    {
        var sound = ScriptableObject.CreateInstance<VariableSound>();
        sound.Clips = new[] { Clip("groan", 5) };
        sound.PlayIn3D = true;
        AudioSource source = null; CharacterBehaviour survivor = null;
        EngineHost.RegisterScene("Ambient", () =>
        {
            survivor = WalkingSurvivor();
            var go = survivor.gameObject;
            source = go.AddComponent<AudioSource>();
            var player = go.AddComponent<AmbientSoundPlayer>();
            Set(player, "ambientSound", sound);
            Set(player, "ambientAudioSource", source);
            // Delay drawn between 1 and 2 s: nothing plays at 0.9 s, and by 2.1 s the sound has
            // started.
            Set(player, "minDelayBetweenSounds", 1f);
            Set(player, "maxDelayBetweenSounds", 2f);
        });
        SceneManager.LoadScene("Ambient");
        EngineHost.Run(0.9f);
        Assert.False(source.isPlaying);
        EngineHost.Run(1.2f);
        Assert.True(source.isPlaying);
        // PlayIn3D shows on the source as spatialBlend 1.
        Assert.Equal(1f, source.spatialBlend);

        // Damage stops the sound at once, and the same 1 to 2 s wait starts over.
        survivor.DealDamage(10, null);
        Assert.False(source.isPlaying);
        EngineHost.Run(0.9f);
        Assert.False(source.isPlaying);
        EngineHost.Run(1.2f);
        Assert.True(source.isPlaying);
    }

    // The sound button switches sound off and on, says so, and the choice holds after a restart.
    [Fact]
    public void SoundButtonSwitchesSoundAndKeepsIt()
    {
        Button button = null;
        EngineHost.RegisterScene("Menu", () =>
        {
            button = new GameObject("Sound", typeof(Button), typeof(SoundButton)).GetComponent<Button>();
            new GameObject("Label", typeof(Text)).transform.SetParent(button.transform);
            // Clicking the button calls ToggleSound.
            button.onClick.AddListener(button.GetComponent<SoundButton>().ToggleSound);
        });
        SceneManager.LoadScene("Menu");
        // One frame lets the button set its label from the stored setting.
        EngineHost.Frame();
        var label = button.GetComponentInChildren<Text>();
        Assert.Equal("Sound On", label.text);

        button.OnPointerClick(null);
        Assert.Equal("Sound Off", label.text);
        // Switching sound off pauses the AudioListener.
        Assert.True(AudioListener.pause);

        // The engine is reset and restarted before the scene is built again, so Sound Off
        // afterwards comes from saved state.
        EngineHost.Reset();
        Restart();
        SceneManager.LoadScene("Menu");
        EngineHost.Frame();
        // button now refers to the object built by the reloaded scene.
        label = button.GetComponentInChildren<Text>();
        Assert.Equal("Sound Off", label.text);
        Assert.True(AudioListener.pause);

        button.OnPointerClick(null);
        Assert.Equal("Sound On", label.text);
        Assert.False(AudioListener.pause);
    }
}
