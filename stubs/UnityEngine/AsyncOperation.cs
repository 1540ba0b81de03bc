// Stand-in for Unity's AsyncOperation: a level load that is done at the next frame.
namespace UnityEngine
{
	public class AsyncOperation : YieldInstruction
	{
		public bool isDone { get; internal set; }
	}
}
