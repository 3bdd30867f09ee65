// Stand-in for the Unity engine: AudioClip, AudioSource, AudioSettings.
using System;

namespace UnityEngine
{
    /// <summary>A clip with no sound data: its length is what matters here.</summary>
    public class AudioClip : Object
    {
        public int samples { get; private set; }
        public int frequency { get; private set; }

        public float length => frequency > 0 ? (float)samples / frequency : 0f;

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) =>
            new AudioClip { name = name, samples = lengthSamples, frequency = frequency };
    }

    /// <summary>Silent playback: the time runs, and stops at the clip's end (unless loop) or at the scheduled end.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public bool loop;
        [NonSerialized] public float time;
        [NonSerialized] bool playing;
        [NonSerialized] double scheduledEnd = double.PositiveInfinity;

        public bool isPlaying => playing;

        public void Play()
        {
            playing = clip != null;
            time = 0f;
            scheduledEnd = double.PositiveInfinity;
        }

        public void Stop()
        {
            playing = false;
            time = 0f;
        }

        public void SetScheduledEndTime(double dspTime) => scheduledEnd = dspTime;

        internal override void EngineUpdate()
        {
            if (playing)
            {
                time += Time.unscaledDeltaTime;
                float length = clip != null ? clip.length : 0f;
                if (AudioSettings.dspTime >= scheduledEnd || (time >= length && !(loop && length > 0f)))
                {
                    Stop();
                }
                else if (time >= length)
                {
                    time %= length;
                }
            }
        }
    }

    public static class AudioSettings
    {
        /// <summary>Seconds of unscaled time since the engine started.</summary>
        public static double dspTime => Time.realtimeSinceStartup;
    }
}
