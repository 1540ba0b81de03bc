/*
 * Scene kinds with explicit values, and no member has 2.
 */
using UnityEngine;

public enum SceneType {
    None = 0,
    MainCity = 1,
    Indun = 3,
    EliteIndun = 4,
    NewGuide = 5,
}
