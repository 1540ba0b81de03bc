using UnityEngine;
using System;

/// <summary>
/// config uinity data , like skill , bullet , audio , item etc.
/// </summary>

[Serializable]
public class ConfigBase 
{
    /// <summary>
    /// Key the skill, bullet and config lookups use.
    /// </summary>
    public int ID;
    public string Name;
}
