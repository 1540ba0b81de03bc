/// <summary>
/// Hero job ids (RoleskillTable id, AttrMap[ACTOR_JOB]); job 5 has no name here.
/// </summary>
public enum JobType
{
    JobType_ZhuZhuXia = 1,
    JobType_Lele = 2,
    JobType_Mimi = 3,
    JobType_Bubu = 4,
}
