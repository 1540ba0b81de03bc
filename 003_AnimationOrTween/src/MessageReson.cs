/// <summary>
/// Why a guide window finishes.
/// </summary>
public enum MessageReson
{
    FromManual = 1,
}
