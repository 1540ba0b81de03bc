/// <summary>
/// UI asset IDs in a block from 100001 to 100004.
/// </summary>
public enum UIResourceID : int {
    Logo2Tex = 100001,
    LoginBG = 100002,
    Logo = 100003,
    CommonAtlas = 100004,
}
