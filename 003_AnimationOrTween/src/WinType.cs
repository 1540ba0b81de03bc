/// <summary>
/// Payloads of MessageID.MSG_COMMON_MAIN_UI_CLOSE sent by CharacterWin.
/// </summary>
public enum WinType
{
    ChangeJob1 = 1,
    ChangeJob2 = 2,
    ChangeJob3 = 3,
}
