/*
 * Target groups numbered 1 to 4, so 0 matches none.
 */
using UnityEngine;

public enum TargetType {
    Enemey = 1,
    Friendly = 2,
    Self = 3,
    All = 4,
}
