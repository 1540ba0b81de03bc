// Stand-in for Unity's UnityEngine.Rendering names the game uses.
namespace UnityEngine.Rendering
{
	public enum ShadowCastingMode { Off, On, TwoSided, ShadowsOnly }
}
