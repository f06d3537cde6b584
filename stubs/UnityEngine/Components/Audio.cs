// Stand-in for the engine's audio types (UnityEngine AudioSource, AudioClip, AudioListener, AudioLowPassFilter): keeps the state the game sets and reads; no sound is played.
using System;

namespace UnityEngine
{
    public partial class AudioClip
    {
        [SerializeField] float m_Length;

        // Seconds; a blank placeholder clip has no length.
        public float length => m_Length;

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) =>
            new AudioClip { name = name, m_Length = frequency > 0 ? (float)lengthSamples / frequency : 0f };
    }

    // Play position advances with game time (scaled by pitch). A clip with a length stops at its end
    // unless it loops; a placeholder clip (length 0) plays until stopped.
    public partial class AudioSource : Behaviour
    {
        [SerializeField] AudioClip m_Clip;
        [SerializeField] float m_Volume = 1f;
        [SerializeField] float m_Pitch = 1f;
        [SerializeField] bool m_Loop;

        [NonSerialized] bool mPlaying, mPaused;
        [NonSerialized] float mStartTime;       // position when play (re)started or was set
        [NonSerialized] float mStartedAt;       // game time of that moment
        [NonSerialized] float mOneShotsEndAt;

        public AudioClip clip
        {
            get => m_Clip;
            set
            {
                if (ReferenceEquals(m_Clip, value)) return;
                m_Clip = value;
                Stop();
            }
        }

        public float volume { get => m_Volume; set => m_Volume = Mathf.Clamp01(value); }
        public float pitch { get => m_Pitch; set => m_Pitch = value; }
        public bool loop { get => m_Loop; set => m_Loop = value; }

        public bool isPlaying
        {
            get
            {
                Advance();
                return (mPlaying && !mPaused) || Time.time < mOneShotsEndAt;
            }
        }

        public float time
        {
            get { Advance(); return Position(); }
            set { Advance(); mStartTime = Math.Max(0f, value); mStartedAt = Time.time; }
        }

        public void Play()
        {
            if (mPlaying) mStartTime = 0f;   // playing again restarts the clip
            else if (!mPaused) mStartTime = Position();   // a time set while stopped is kept
            mPlaying = true;
            mPaused = false;
            mStartedAt = Time.time;
        }

        public void PlayDelayed(float delay)
        {
            Play();
            mStartedAt = Time.time + Math.Max(0f, delay);
        }

        public void Stop()
        {
            mPlaying = mPaused = false;
            mStartTime = 0f;
            mStartedAt = Time.time;
            mOneShotsEndAt = 0f;
        }

        public void Pause()
        {
            if (!mPlaying || mPaused) return;
            mStartTime = Position();
            mPaused = true;
        }


        public void PlayOneShot(AudioClip clip) => PlayOneShot(clip, 1f);

        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
            if (clip == null || clip.length <= 0f || m_Pitch <= 0f) return;
            mOneShotsEndAt = Math.Max(mOneShotsEndAt, Time.time + clip.length / m_Pitch);
        }

        float Position()
        {
            if (!mPlaying || mPaused) return mStartTime;
            return mStartTime + Math.Max(0f, Time.time - mStartedAt) * m_Pitch;
        }

        // Ends or wraps the clip once its length has passed.
        void Advance()
        {
            if (!mPlaying || mPaused || m_Clip == null || m_Clip.length <= 0f) return;
            float t = Position();
            if (t < m_Clip.length) return;
            if (m_Loop)
            {
                mStartTime = t % m_Clip.length;
                mStartedAt = Time.time;
            }
            else
            {
                mPlaying = false;
                mStartTime = 0f;
            }
        }
    }

    public partial class AudioListener : Behaviour
    {
        public static float volume { get; set; } = 1f;
        public static bool pause { get; set; }
    }

    public partial class AudioLowPassFilter : Behaviour
    {
        [SerializeField] float m_CutoffFrequency = 5000f;

        public float cutoffFrequency { get => m_CutoffFrequency; set => m_CutoffFrequency = Mathf.Clamp(value, 10f, 22000f); }
    }
}
