/// <summary>
/// Indexes of the companion's voice lines in the companion AudioManager's audioClips, which hold
/// them in this order: T{part}_t{task}_ then c{n} for a line said when the task starts and r{n}
/// for a reply to the child's answer.
/// </summary>
public static class SoundCompanions
{
    public const int T1_t2_r1 = 0;
    public const int T2_t1_c1 = 1;
    public const int T2_t1_c2 = 2;
    public const int T4_t2_c1 = 3;
    public const int T4_t2_r0 = 4;
    public const int T4_t2_r1 = 5;
}
