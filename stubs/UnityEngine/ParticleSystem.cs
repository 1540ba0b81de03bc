// Stand-in for Unity's ParticleSystem: keeps its settings and play state, shows nothing.
namespace UnityEngine
{
	public class ParticleSystem : Component
	{
		public bool loop = true;
		public bool isPlaying { get; private set; }

		public void Play() => isPlaying = true;
		public void Play(bool withChildren) => isPlaying = true;
		public void Stop() => isPlaying = false;
		public void Pause(bool withChildren) => isPlaying = false;
		public void Simulate(float t) { }
		public void Simulate(float t, bool withChildren, bool restart) { }
	}
}
