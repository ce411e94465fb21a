// Stand-in for the Unity engine's Animator, legacy Animation and audio. No clip or sound data
// exists: an Animator keeps its current state per layer and its parameters, an Animation the
// clips it was asked for and which one plays, an AudioSource which clip plays; the host delivers
// animation events by method name (GameObject.SendMessage).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public struct AnimatorStateInfo
	{
		internal string stateName;
		public float length { get; internal set; }

		public bool IsName(string name)
		{
			return stateName == name || "Base Layer." + stateName == name;
		}
	}

	public class Animator : Behaviour
	{
		/// <summary>Seconds that a state lasts, for the code that waits for its end.</summary>
		public static float StateLength = 1f;

		public float speed = 1f;
		readonly Dictionary<int, string> states = new Dictionary<int, string>();
		readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
		/// <summary>Every state played, in order (host-facing).</summary>
		public readonly List<string> Played = new List<string>();

		public void Play(string stateName) { Play(stateName, 0, 0f); }

		public void Play(string stateName, int layer, float normalizedTime)
		{
			states[layer < 0 ? 0 : layer] = stateName;
			Played.Add(stateName);
		}

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
		{
			string name;
			states.TryGetValue(layerIndex, out name);
			return new AnimatorStateInfo { stateName = name, length = StateLength };
		}

		public void SetBool(string name, bool value) { parameters[name] = value; }

		public bool GetBool(string name)
		{
			object v;
			return parameters.TryGetValue(name, out v) && v is bool && (bool)v;
		}

		public void SetInteger(string name, int value) { parameters[name] = value; }

		public int GetInteger(string name)
		{
			object v;
			return parameters.TryGetValue(name, out v) && v is int ? (int)v : 0;
		}
	}

	public class AnimationClip : Object
	{
		public float length = 1f;
	}

	public class AnimationState
	{
		public string name;
		public AnimationClip clip;
		public float speed = 1f;
	}

	public class Animation : Behaviour, IEnumerable
	{
		List<AnimationState> states = new List<AnimationState>();
		[System.NonSerialized] AnimationState playing;
		[System.NonSerialized] float playStart;
		/// <summary>Every clip played, in order (host-facing).</summary>
		public readonly List<string> Played = new List<string>();

		/// <summary>A clip's state; the state is made on first use, since no clip data exists.</summary>
		public AnimationState this[string name]
		{
			get
			{
				foreach (AnimationState s in states) if (s.name == name) return s;
				AnimationState state = new AnimationState { name = name, clip = new AnimationClip { objectName = name } };
				states.Add(state);
				return state;
			}
		}

		public bool isPlaying
		{
			get
			{
				if (playing == null) return false;
				float speed = System.Math.Abs(playing.speed);
				return speed == 0f || (Host.Time - playStart) * speed < playing.clip.length;
			}
		}

		public bool IsPlaying(string name) { return isPlaying && playing.name == name; }

		public bool Play() { return states.Count > 0 && Play(states[0].name); }

		public bool Play(string animation)
		{
			playing = this[animation];
			playStart = Host.Time;
			Played.Add(animation);
			return true;
		}

		public void Stop() { playing = null; }

		public void RemoveClip(AnimationClip clip)
		{
			states.RemoveAll(s => s.clip == clip);
			if (playing != null && playing.clip == clip) playing = null;
		}

		public IEnumerator GetEnumerator() { return states.ToArray().GetEnumerator(); }
	}

	public class AudioClip : Object
	{
		public float length = 1f;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool playOnAwake = true;
		public bool loop;
		public float volume = 1f;
		public float time;
		float startedAt = -1f;
		/// <summary>Every clip played, by name, in order (host-facing).</summary>
		public readonly List<string> Played = new List<string>();

		public bool isPlaying
		{
			get { return startedAt >= 0f && Host.Time >= startedAt && (loop || clip == null || Host.Time - startedAt < clip.length); }
		}

		public void Play() { PlayDelayed(0f); }

		public void PlayDelayed(float delay)
		{
			startedAt = Host.Time + delay;
			Played.Add(clip == null ? null : clip.name);
		}

		public void Stop() { startedAt = -1f; }
	}
}
