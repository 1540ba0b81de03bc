/*
 * Names the two kinds of hero action: attacking and moving.
 */
namespace BehaviorDesigner.Runtime.Tasks.Basic.UnityAnimation {
    public enum HeroActionType {
        ACTION_HERO_ATTACK,
        ACTION_HERO_MOVE,
    }
}
