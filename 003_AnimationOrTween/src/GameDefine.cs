/// <summary>
/// Game definitions.
/// </summary>
public static class GameDefine
{
    /// <summary>
    /// Job ids; Berserker is the starting hero's job.
    /// </summary>
    public enum JOB
    {
        Berserker = 5,
    }
}
