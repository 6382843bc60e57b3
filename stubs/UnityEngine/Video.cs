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
        public bool isLooping { get; set; }
        public double length => clip != null ? clip.length : 0;

        public bool isPlaying => startedAt >= 0 && (isLooping || Time.realtimeSinceStartup - startedAt + startTime < length);

        public void Play() { if (startedAt < 0) startedAt = Time.realtimeSinceStartup; }
    }
}

namespace UnityEngine.AI
{
    // No navigation mesh exists; the agent is a plain component.
    public class NavMeshAgent : Behaviour
    {
    }
}
