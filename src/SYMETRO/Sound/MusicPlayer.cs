/*
 * Singleton music player that cross-fades between two looping child AudioSources. The fade levels
 * are held in two VolumeWrapper objects: coroutines change them, and Update multiplies them by
 * globalVolume and applies the result to the sources every frame. SetSong and SetPlaylist replace
 * the playlist and call PlayCurrentSong. That call restarts QueueUpSound, which loads the current
 * clip onto the next source in turn and fades it in while fading the other out. For playlists,
 * WaitForNextSong moves the index on after each clip's length and queues the next clip the same
 * way.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace SYMETRO.Sound
{
    public class MusicPlayer : GameObjectSingleton<MusicPlayer>
    {
        const bool startEachSongAtRandomPoint = false;

        const float fadeTime = 0.5f;
        /// <summary>
        /// This is the master multiplier applied in Update; at 0.2, a fully faded-in source plays
        /// at volume 0.2.
        /// </summary>
        float globalVolume = 0.2f; public float GlobalVolume
        {
            get { return globalVolume; }
            set { globalVolume = value; }
        }

        [SerializeField]
        List<AudioClip> currentPlaylist = new List<AudioClip>();
        /// <summary>
        /// Holds one fade level per source, with the same index as sources, so fades and
        /// GlobalVolume combine in Update.
        /// </summary>
        VolumeWrapper[] volumes;
        int currentPlaylistIndex;

        AudioSource audioSource;
        /// <summary>
        /// Chooses the source the next song goes on; QueueUpSound flips it after each song, so
        /// consecutive songs alternate between the two sources.
        /// </summary>
        bool isFirst = true;
        AudioSource[] sources;
        Coroutine QueueingCoroutine;
        Coroutine waitForNextSong;

        private void CreateAudioSources()
        {
            GameObject source1 = new GameObject("Audio Source 1");
            source1.transform.parent = transform;
            AudioSource audioSource = source1.AddComponent<AudioSource>();
            audioSource.loop = true;

            GameObject source2 = new GameObject("Audio Source 2");
            source2.transform.parent = transform;
            AudioSource audioSource2 = source2.AddComponent<AudioSource>();
            audioSource2.loop = true;

            // Elements 0 and 1 of this array are the two cross-fade channels that Update and
            // QueueUpSound index.
            sources = GetComponentsInChildren<AudioSource>();
        }

        private void Awake()
        {
            CreateAudioSources();

            // Awake builds both the sources and the wrappers, so they exist before Update or
            // QueueUpSound reads them.
            volumes = new VolumeWrapper[2];
            volumes[0] = new VolumeWrapper();
            volumes[1] = new VolumeWrapper();
        }

        void Update()
        {
            if (sources != null)
            {
                sources[0].volume = volumes[0].volume * globalVolume;
                sources[1].volume = volumes[1].volume * globalVolume;
            }
        }


        /// <summary>
        /// Used to pass a single song
        /// </summary>
        /// <param name="clip"></param>
        public void SetSong(AudioClip clip)
        {
            // Only a one-clip playlist holding this same clip counts as unchanged, so repeated
            // calls with the same clip do not restart it.
            bool songIsTheSame = currentPlaylist.Count == 1 && currentPlaylist[0] == clip;

            if (!songIsTheSame)
            {
                currentPlaylist.Clear();
                // Stops playlist advancing, so the single clip simply loops on its source.
                if (waitForNextSong != null) StopCoroutine(waitForNextSong);

                currentPlaylistIndex = 0;
                currentPlaylist.Add(clip);
                PlayCurrentSong();
            }
        }

        /// <summary>
        /// Used to pass a list of songs, songs will get iterated through and it will keep playing
        /// </summary>
        /// <param name="clips"></param>
        public void SetPlaylist(List<AudioClip> clips, bool randomFirst = false)
        {
            // checking if the playlist is the same as the last one
            bool playlistSame = true;
            // Sameness is checked only one way: each new clip must already be in the current
            // playlist. For example, [A,B] after [A,B,C] counts as the same and changes nothing.
            foreach (AudioClip clip in clips)
            {
                if (!currentPlaylist.Contains(clip))
                {
                    playlistSame = false;
                }
            }

            // If it is not the same play the new song at the beginning
            if (!playlistSame)
            {
                currentPlaylist.Clear();
                if (waitForNextSong != null) StopCoroutine(waitForNextSong);

                // With randomFirst, the first song is any index from 0 to clips.Count - 1.
                currentPlaylistIndex = randomFirst ? Random.Range(0, clips.Count) : 0;
                currentPlaylist.AddRange(clips);
                PlayCurrentSong();
                waitForNextSong = StartCoroutine(WaitForNextSong());
            }
        }

        private void PlayCurrentSong()
        {
            if (QueueingCoroutine != null) StopCoroutine(QueueingCoroutine);
            QueueingCoroutine = StartCoroutine(QueueUpSound());
        }

        IEnumerator QueueUpSound()
        {
            AudioSource sourceToPlayOn = isFirst ? sources[0] : sources[1];
            VolumeWrapper volumeToIncrease = isFirst ? volumes[0] : volumes[1];
            VolumeWrapper volumeToDecrease = isFirst ? volumes[1] : volumes[0];

            // If the chosen source still has a nonzero fade level from an earlier switch, this
            // waits until that level reaches 0 before reusing the source.
            if (volumeToIncrease.volume != 0)
            {
                while (volumeToIncrease.volume != 0)
                    yield return null;
            }

            float randomStartingTime = 0;

            sourceToPlayOn.clip = currentPlaylist[currentPlaylistIndex];
            sourceToPlayOn.time = randomStartingTime;
            sourceToPlayOn.Play();

            // Both fades run at once over fadeTime, the new source going from 0 to 1 and the other
            // from its current level to 0, which forms the cross-fade.
            StartCoroutine(FadeLoopVolume(volumeToIncrease, 0, 1, fadeTime));
            StartCoroutine(FadeLoopVolume(volumeToDecrease, volumeToDecrease.volume, 0, fadeTime));
            isFirst = !isFirst;
        }

        /// <summary>
        /// Interpolates by Time.time once per frame, then sets targetVolume exactly at the end. For
        /// example, fading 0 to 1 over 0.5 s gives about 0.5 at 0.25 s.
        /// </summary>
        IEnumerator FadeLoopVolume(VolumeWrapper source, float startVolume, float targetVolume, float duration)
        {
            var startTime = Time.time;
            var elapsedTime = 0f;
            source.volume = startVolume;

            while (elapsedTime < duration)
            {
                source.volume = Mathf.Lerp(startVolume, targetVolume, elapsedTime / duration);
                elapsedTime = Time.time - startTime;
                yield return null;
            }

            source.volume = targetVolume;
        }

        /// <summary>
        /// Waits for each clip's length, then advances and wraps; with 3 clips, index 2 moves to 0.
        /// It loops until SetSong or SetPlaylist stops it.
        /// </summary>
        IEnumerator WaitForNextSong()
        {
            while (true)
            {
                float currentSongLength = currentPlaylist[currentPlaylistIndex].length;

                yield return new WaitForSeconds(currentSongLength);

                currentPlaylistIndex++;

                if (currentPlaylistIndex > currentPlaylist.Count - 1)
                    currentPlaylistIndex = 0;

                PlayCurrentSong();
            }
        }


        /// <summary>
        /// A class, so the fade coroutine and Update read and write the same volume object.
        /// </summary>
        private class VolumeWrapper
        {
            public float volume = 0;
        }

    }
}
