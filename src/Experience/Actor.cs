namespace ExperienceActors
{
    /// <summary>
    /// Base of the tap-animated characters in this folder. It adds nothing to Experience, whose
    /// animator, sound and audio-source helpers they use.
    /// </summary>
    public class Actor : Experience
    {
    }
}
