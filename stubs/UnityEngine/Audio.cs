// Stand-in for the Unity engine's audio: clips read from WAV headers, sources that keep their state (no sound device).
using System;
using System.IO;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        public float length { get; private set; }

        internal static AudioClip FromFile(string file)
        {
            var clip = new AudioClip { name = Path.GetFileNameWithoutExtension(file) };
            try
            {
                byte[] b = File.ReadAllBytes(file);
                int byteRate = 0;
                for (int p = 12; p + 8 <= b.Length;)
                {
                    string id = System.Text.Encoding.ASCII.GetString(b, p, 4);
                    int size = BitConverter.ToInt32(b, p + 4);
                    if (id == "fmt ") byteRate = BitConverter.ToInt32(b, p + 16);
                    else if (id == "data")
                    {
                        size = Math.Min(size, b.Length - p - 8);
                        // Only a WAV header yields a length, so an .ogg or .mp3 clip keeps length
                        // 0, unlike Unity's real clip length. A non-looping source playing such a
                        // clip then reports stopped at its first isPlaying check.
                        if (byteRate > 0) clip.length = (float)size / byteRate;
                        break;
                    }
                    p += 8 + size + (size & 1);
                }
            }
            catch (Exception e) { Debug.LogError("AudioClip " + file + ": " + e.Message); }
            return clip;
        }
    }

    // Playback position follows real (unscaled) time, as audio does when the game is paused by timeScale.
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f, pitch = 1f;
        public bool loop, playOnAwake = true;
        bool playing, paused;
        double startedAt, pausedAt;

        double Elapsed { get { return (paused ? pausedAt : Time.realtime - startedAt) * Math.Max(0f, pitch); } }
        public bool isPlaying
        {
            get
            {
                if (!playing || paused) return false;
                if (!loop && (clip == null || Elapsed >= clip.length)) playing = false;
                return playing;
            }
        }
        public void Play()
        {
            if (paused) { startedAt = Time.realtime - pausedAt; paused = false; }
            else startedAt = Time.realtime;
            playing = true;
            if (clip != null) EngineHost.Played.Add(clip.name);
        }
        public void Stop() { playing = paused = false; }
        public void Pause() { if (playing && !paused) { pausedAt = Time.realtime - startedAt; paused = true; } }
        public void PlayOneShot(AudioClip clip, float volumeScale = 1f) { if (clip != null) EngineHost.Played.Add(clip.name); }

        public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume = 1f)
        {
            if (clip == null) return;
            var go = new GameObject("One shot audio");
            go.transform.position = position;
            var s = go.AddComponent<AudioSource>();
            s.clip = clip; s.volume = volume;
            s.Play();
            Object.Destroy(go, clip.length * Math.Max(Time.timeScale, 0.01f));
        }
    }
}

namespace UnityEngine
{
    public class AudioListener : Behaviour { }
}
