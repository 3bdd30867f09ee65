// Stand-in for the Unity engine: AudioClip, AudioSource, AudioSettings.
using System;

namespace UnityEngine;

// A clip with no sound data: its length is what matters here.
public class AudioClip : Object
{
    public float length { get; private set; }

    public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) =>
        new AudioClip { name = name, length = frequency > 0 ? (float)lengthSamples / frequency : 0f };
}

// Silent playback: the time runs, and stops at the clip's end (unless loop) or at the scheduled end.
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

    public void Stop() => (playing, time) = (false, 0f);

    public void SetScheduledEndTime(double dspTime) => scheduledEnd = dspTime;

    internal override void EngineUpdate()
    {
        if (!playing) return;
        time += Time.unscaledDeltaTime;
        float length = clip != null ? clip.length : 0f;
        if (AudioSettings.dspTime >= scheduledEnd || (time >= length && !(loop && length > 0f))) Stop();
        else if (time >= length) time %= length;
    }
}

public static class AudioSettings
{
    public static double dspTime => Time.realtimeSinceStartup;
}
