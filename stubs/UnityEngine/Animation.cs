// Stand-in for the Unity engine: animation timing. Clips have a name and a length and move nothing.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum WrapMode { Default = 0, Once = 1, Loop = 2, ClampForever = 8 }

	public class AnimationClip : Object
	{
		public float length;
		public float frameRate = 30;

		public AnimationClip(string name, float length)
		{
			this.name = name;
			this.length = length;
		}
	}

	public class AnimationState
	{
		public string name;
		public AnimationClip clip;
		public float time;
		public float speed = 1;
		public WrapMode wrapMode;
		public int layer;
		internal bool playing;

		public float length { get { return clip.length; } }

		public float normalizedTime
		{
			get { return length > 0 ? time / length : 0; }
			set { time = value * length; }
		}

		// Moves time on; Once and Default stop at the end and rewind, Loop and ClampForever go on.
		internal void Advance(float deltaTime)
		{
			time += deltaTime * speed;
			if ((wrapMode == WrapMode.Default || wrapMode == WrapMode.Once) && time >= length)
			{
				playing = false;
				time = 0;
			}
		}
	}

	public class Animation : Behaviour, IEnumerable
	{
		public AnimationClip clip;
		internal List<AnimationState> states = new List<AnimationState>();
		internal List<AnimationState> queue = new List<AnimationState>();
		WrapMode mWrapMode;

		public WrapMode wrapMode
		{
			get { return mWrapMode; }
			set
			{
				mWrapMode = value;
				foreach (AnimationState state in states)
					state.wrapMode = value;
			}
		}

		public AnimationState this[string name]
		{
			get
			{
				foreach (AnimationState state in states)
					if (state.name == name)
						return state;
				return null;
			}
		}

		public IEnumerator GetEnumerator() { return states.GetEnumerator(); }

		public bool isPlaying
		{
			get
			{
				foreach (AnimationState state in states)
					if (state.playing)
						return true;
				return false;
			}
		}

		public bool IsPlaying(string name)
		{
			AnimationState state = this[name];
			return state != null && state.playing;
		}

		public void AddClip(AnimationClip clip, string newName)
		{
			states.Add(new AnimationState { name = newName, clip = clip, wrapMode = mWrapMode });
		}

		/// <summary>
		/// Unity cuts these frames out of the source clip; here the new clip only gets the name and
		/// a length of (lastFrame - firstFrame) / clip.frameRate, so frames 0 to 60 at the default
		/// 30 give 2 seconds.
		/// </summary>
		public void AddClip(AnimationClip clip, string newName, int firstFrame, int lastFrame)
		{
			AddClip(new AnimationClip(newName, (lastFrame - firstFrame) / clip.frameRate), newName);
		}

		public bool Play() { return clip != null && Play(clip.name); }

		// Stops the other states; a state that already plays goes on without rewinding, as in Unity.
		public bool Play(string animation)
		{
			AnimationState state = this[animation];
			if (state == null)
				return false;
			// States on every layer are stopped and rewound, whereas Unity's default mode stops
			// only those on the played state's layer.
			foreach (AnimationState other in states)
				if (other != state && other.playing)
				{
					other.playing = false;
					other.time = 0;
				}
			state.playing = true;
			return true;
		}

		// Starts the state once nothing else plays.
		public AnimationState PlayQueued(string animation)
		{
			AnimationState state = this[animation];
			if (state == null)
				return null;
			// Unity queues a copy of the state and returns that copy; here the named state itself
			// is queued and returned.
			if (isPlaying)
				queue.Add(state);
			else
				Play(animation);
			return state;
		}

		public void Stop()
		{
			foreach (AnimationState state in states)
			{
				state.playing = false;
				state.time = 0;
			}
			queue.Clear();
		}

		internal void Advance(float deltaTime)
		{
			foreach (AnimationState state in states)
				if (state.playing)
					state.Advance(deltaTime);
			if (!isPlaying && queue.Count > 0)
			{
				AnimationState next = queue[0];
				queue.RemoveAt(0);
				Play(next.name);
			}
		}

		internal override Object Copy()
		{
			var copy = (Animation)base.Copy();
			copy.states = new List<AnimationState>();
			foreach (AnimationState state in states)
				copy.states.Add(new AnimationState { name = state.name, clip = state.clip, time = state.time, speed = state.speed, wrapMode = state.wrapMode, layer = state.layer, playing = state.playing });
			copy.queue = new List<AnimationState>();
			return copy;
		}
	}
}
