// A stand-in for the Unity engine: sound, animation, renderers, colliders, UI, navigation and the
// Standard Assets edge effect. Nothing is drawn or heard; a sound that plays prints its clip's name.
using System.Collections.Generic;

namespace UnityEngine
{
	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public bool playOnAwake = true;
		public float volume = 1;
		public bool isPlaying { get; private set; }

		public void Play()
		{
			Debug.Log("Play " + clip?.name);
			isPlaying = true;
		}

		public void Stop() => isPlaying = false;
	}

	public class AnimationClip : Object
	{
		public float length;
	}

	public class AnimationState
	{
		public float length { get; internal set; }
	}

	public class Animation : Behaviour
	{
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		string playing;

		public AnimationState this[string name] => states.TryGetValue(name, out AnimationState s) ? s : null;
		public void AddClip(AnimationClip clip, string newName) => states[newName] = new AnimationState { length = clip.length };
		public void CrossFade(string animation) => playing = animation;
		public bool IsPlaying(string name) => playing == name;
	}

	public class SkinnedMeshRenderer : Behaviour { }

	public class BoxCollider : Behaviour { }
}

namespace UnityEngine.UI
{
	public class Slider : Behaviour
	{
		public float value;
	}

	public class Text : Behaviour
	{
		public string text = "";
	}
}

namespace UnityEngine.AI
{
	/// <summary>Moves its object straight toward the destination, by speed each second, and stops there.</summary>
	public class NavMeshAgent : Behaviour
	{
		public float speed = 3.5f;
		Vector3? destination;

		public bool SetDestination(Vector3 target)
		{
			destination = target;
			return true;
		}

		void Update()
		{
			if (destination == null)
				return;
			Vector3 from = transform.position, to = destination.Value;
			float left = Vector3.Distance(from, to), step = speed * Time.deltaTime;
			if (left <= step)
				transform.position = to;
			else
				transform.position = new Vector3(from.x + (to.x - from.x) * step / left, from.y + (to.y - from.y) * step / left, from.z + (to.z - from.z) * step / left);
		}
	}
}

namespace UnityStandardAssets.ImageEffects
{
	/// <summary>The camera's edge effect; here it only keeps its settings.</summary>
	public class EdgeDetection : UnityEngine.MonoBehaviour
	{
		public float edgesOnly;
	}
}
