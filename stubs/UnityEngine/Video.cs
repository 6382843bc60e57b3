// Stand-in for UnityEngine.Video (VideoPlayer, VideoClip): a player's state and clock, no picture or sound.
namespace UnityEngine.Video
{
    public class VideoClip : Object
    {
        public double length { get; internal set; }
    }

    public class VideoPlayer : Behaviour
    {
        double startedAt = -1;
        double startTime;

        public VideoClip clip { get; set; }
        public string url { get; set; }
        public bool isLooping { get; set; }
        public double length => clip != null ? clip.length : 0;

        public bool isPlaying => startedAt >= 0 && (isLooping || Time.realtimeSinceStartup - startedAt + startTime < length);

        public double time
        {
            get
            {
                if (startedAt < 0) return startTime;
                double t = Time.realtimeSinceStartup - startedAt + startTime;
                return isLooping && length > 0 ? t % length : System.Math.Min(t, length);
            }
            set { startTime = value; if (startedAt >= 0) startedAt = Time.realtimeSinceStartup; }
        }

        public void Play() { if (startedAt < 0) startedAt = Time.realtimeSinceStartup; }
        public void Pause() { if (startedAt >= 0) { startTime = time; startedAt = -1; } }
        public void Stop() { startedAt = -1; startTime = 0; }
    }
}

namespace UnityEngine.AI
{
    // No navigation mesh exists; the agent is a plain component.
    public class NavMeshAgent : Behaviour
    {
    }
}
