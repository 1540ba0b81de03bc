/// <summary>
/// Callbacks through which character appearance assembly reports finished or removed parts and asks
/// its owner for default resource ids, shader effects, bone, visibility and layer settings.
/// </summary>
public interface CharacterAppearanceNotify
{
    void FinishPartNotify(string partName, UnityEngine.GameObject partGO, CharacterAppearance.PartInfo partInfo);

    void RemovePartNotify(string partName);

    bool DefaultResID(string partName, out int matID, out int meshID);

    string ProcessShaderEffect(string effectParams);

    bool CanChangeBone();

    bool CanShow(string partName);

    int GetLayer();
}

public enum CharacterShaderEffects
{
    UI = 0x8,
    Fadeout = 0x20,
}
