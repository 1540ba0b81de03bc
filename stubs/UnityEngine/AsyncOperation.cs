// Stand-in for Unity's AsyncOperation: a level load that is done at the next frame.
namespace UnityEngine
{
	public class AsyncOperation : YieldInstruction
	{
		public bool isDone { get; internal set; }
		public float progress => isDone ? 1f : 0f;
		public bool allowSceneActivation { get; set; } = true;
	}
}
