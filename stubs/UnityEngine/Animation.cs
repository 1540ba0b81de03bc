// Stand-in for Unity's legacy Animation: plays named clips on game time; a clip's length comes from the view (unknown: 0).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Animation : Behaviour, IEnumerable, ITicked
	{
		public AnimationClip clip;
		public List<AnimationClip> clips = new List<AnimationClip>();
		public WrapMode wrapMode;
		public AnimationCullingType cullingType;
		List<AnimationState> states = new List<AnimationState>();

		// Any name answers: a clip the view does not list plays with length 0.
		public AnimationState this[string name]
		{
			get
			{
				AnimationState s = states.Find(x => x.name == name);
				if (s != null) return s;
				AnimationClip c = clips.Find(x => (object)x != null && x.name == name);
				if ((object)c == null && (object)clip != null && clip.name == name) c = clip;
				s = new AnimationState { name = name, clip = c, length = (object)c == null ? 0f : c.length, wrapMode = (object)c == null || c.wrapMode == WrapMode.Default ? wrapMode : c.wrapMode };
				states.Add(s);
				return s;
			}
		}

		public bool isPlaying => states.Exists(s => s.enabled);
		public bool IsPlaying(string name) => states.Exists(s => s.enabled && s.name == name);

		public bool Play() => (object)clip != null && Play(clip.name);
		/// <summary>
		/// Always returns true, even when no clip has the name, where Unity's Play returns false
		/// for an unknown clip.
		/// </summary>
		public bool Play(string name)
		{
			foreach (AnimationState s in states) s.enabled = false;
			AnimationState st = this[name];
			st.enabled = true;
			st.time = 0f;
			return true;
		}
		/// <summary>
		/// There is no blending: the clip starts at once, where Unity fades over fadeLength.
		/// </summary>
		public void CrossFade(string name) => Play(name);
		public void CrossFade(string name, float fadeLength) => Play(name);
		public void Stop()
		{
			foreach (AnimationState s in states) { s.enabled = false; s.time = 0f; }
		}
		public void Stop(string name)
		{
			AnimationState s = this[name];
			s.enabled = false;
			s.time = 0f;
		}
		/// <summary>
		/// Poses nothing, where Unity applies the current states to the object.
		/// </summary>
		public void Sample() { }

		public IEnumerator GetEnumerator() => new List<AnimationState>(states).GetEnumerator();

		void ITicked.Tick(float dt)
		{
			foreach (AnimationState s in states)
			{
				if (!s.enabled) continue;
				s.time += dt * s.speed;
				bool ends = s.wrapMode != WrapMode.Loop && s.wrapMode != WrapMode.PingPong && s.wrapMode != WrapMode.ClampForever;
				if (ends && s.time >= s.length) { s.enabled = false; s.time = 0f; }
			}
		}
	}

	public class AnimationState
	{
		public string name { get; set; }
		public AnimationClip clip { get; internal set; }
		public float length { get; internal set; }
		public float speed { get; set; } = 1f;
		public float time { get; set; }
		public bool enabled { get; set; }
		public WrapMode wrapMode { get; set; }
		public float normalizedTime
		{
			get { return length > 0f ? time / length : 0f; }
			set { time = value * length; }
		}
	}

	public class AnimationClip : Object
	{
		public float length;
		public WrapMode wrapMode;
	}

	public enum WrapMode { Default = 0, Once = 1, Clamp = 1, Loop = 2, PingPong = 4, ClampForever = 8 }
	public enum AnimationCullingType { AlwaysAnimate, BasedOnRenderers, BasedOnClipBounds, BasedOnUserBounds }
}
