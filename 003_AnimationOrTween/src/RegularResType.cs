/*
 * Resource categories with implicit values counting up from zero.
 */
using UnityEngine;

public enum RegularResType {
    CharacterBase,   
    CharacterMesh,
    CharacterMaterial,
    Effect,
    BulletPrefab,
    Table,
    MapInfo,
    Partal,
    SceneObjects,
    Texture,
    OtherPrefab,
    Sound,
    /// <summary>
    /// Route is therefore 12.
    /// </summary>
    Route,
}
