/*
 * Tip kinds with explicit values counting up from zero.
 */
using UnityEngine;

public enum TipsType {
    GetNewItem = 0,
    NotEnoughItem = 1,
    VipLvLow = 2, 
}
