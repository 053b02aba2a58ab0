// Stand-in for Unity's legacy Animation and for Mecanim's Animator. A legacy Animation answers any clip name
// with a blank state of length 0. An Animator holds its parameters; with a controller (states and transitions on
// its bools and triggers, read from a text asset, see RuntimeAnimatorController) it takes, once a frame, a
// transition whose conditions hold and reports the current state; with none it stays in no state.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum PlayMode
	{
		StopSameLayer = 0,
		StopAll = 4
	}

	public sealed class AnimationClip : Object
	{
		public float length;
	}

	public sealed class AnimationState
	{
		public string name;
		public float time;
		public float normalizedTime;
		public float speed = 1f;
		public float weight;
		public bool enabled;
		public AnimationClip clip;
		public float length { get { return clip != null ? clip.length : 0f; } }
	}

	public sealed class Animation : Behaviour, IEnumerable
	{
		private readonly Dictionary<string, AnimationState> m_States = new Dictionary<string, AnimationState>();
		private string m_Playing;

		public AnimationState this[string name]
		{
			get
			{
				AnimationState state;
				if (!m_States.TryGetValue(name, out state))
				{
					state = new AnimationState();
					state.name = name;
					state.clip = new AnimationClip();
					state.clip.name = name;
					m_States[name] = state;
				}
				return state;
			}
		}

		public bool IsPlaying(string name) { return m_Playing == name; }

		public AnimationClip GetClip(string name) { return this[name].clip; }

		public bool Play(string animation) { return Play(animation, PlayMode.StopSameLayer); }

		public bool Play(string animation, PlayMode mode)
		{
			AnimationState state = this[animation];
			state.enabled = true;
			state.time = 0f;
			state.weight = 1f;
			m_Playing = animation;
			return true;
		}

		public void CrossFade(string animation, float fadeLength) { Play(animation); }
		public void Blend(string animation, float targetWeight) { this[animation].weight = targetWeight; }

		public void Stop()
		{
			m_Playing = null;
			foreach (AnimationState s in m_States.Values)
				s.enabled = false;
		}

		public void Sample()
		{
		}

		public IEnumerator GetEnumerator()
		{
			return new List<AnimationState>(m_States.Values).GetEnumerator();
		}
	}

	// A controller in its plainest form, read from a text asset: lines `bool <name>`, `trigger <name>`,
	// `state <name>` (the first is the default), and `transition <from|Any> <to> [<param> | !<param>]...`,
	// where a bare parameter must be true (or, for a trigger, set) and `!` must be false.
	public class RuntimeAnimatorController : Object
	{
		internal readonly List<string> m_States = new List<string>();
		internal readonly HashSet<string> m_Triggers = new HashSet<string>();
		internal readonly List<string> m_Bools = new List<string>();
		internal readonly List<string[]> m_Transitions = new List<string[]>();

		internal static RuntimeAnimatorController Parse(string name, string text)
		{
			RuntimeAnimatorController c = new RuntimeAnimatorController();
			c.name = name;
			foreach (string raw in text.Split('\n'))
			{
				string[] words = raw.Trim().Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
				if (words.Length < 2 || words[0].StartsWith("#")) continue;
				if (words[0] == "state") c.m_States.Add(words[1]);
				else if (words[0] == "trigger") c.m_Triggers.Add(words[1]);
				else if (words[0] == "bool") c.m_Bools.Add(words[1]);
				else if (words[0] == "transition" && words.Length >= 3) c.m_Transitions.Add(words);
			}
			return c;
		}
	}

	public struct AnimatorStateInfo
	{
		internal string m_Name;

		public bool IsName(string name)
		{
			return m_Name != null && (name == m_Name || name == "Base Layer." + m_Name);
		}
	}

	public struct AnimatorTransitionInfo
	{
	}

	public sealed class Animator : Behaviour
	{
		private static readonly List<Animator> s_All = new List<Animator>();
		private readonly Dictionary<string, bool> m_Parameters = new Dictionary<string, bool>();
		private RuntimeAnimatorController m_Controller;
		private string m_State;

		public Animator()
		{
			s_All.Add(this);
		}

		public RuntimeAnimatorController runtimeAnimatorController
		{
			get { return m_Controller; }
			set
			{
				m_Controller = value;
				m_State = value != null && value.m_States.Count > 0 ? value.m_States[0] : null;
				if (value != null)
					foreach (string b in value.m_Bools)
						if (!m_Parameters.ContainsKey(b)) m_Parameters[b] = false;
			}
		}

		public void SetBool(string name, bool value) { m_Parameters[name] = value; }
		public bool GetBool(string name) { bool v; return m_Parameters.TryGetValue(name, out v) && v; }
		public void SetTrigger(string name) { m_Parameters[name] = true; }

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
		{
			AnimatorStateInfo info = new AnimatorStateInfo();
			info.m_Name = m_State;
			return info;
		}

		public AnimatorTransitionInfo GetAnimatorTransitionInfo(int layerIndex)
		{
			return new AnimatorTransitionInfo();
		}

		private bool Holds(string condition)
		{
			bool wanted = !condition.StartsWith("!");
			return GetBool(wanted ? condition : condition.Substring(1)) == wanted;
		}

		// Takes the first transition out of the current state (or out of Any state) whose conditions hold.
		private void Update()
		{
			if (m_Controller == null || m_State == null) return;
			foreach (string[] t in m_Controller.m_Transitions)
			{
				if (t[1] != m_State && !(t[1] == "Any" && t[2] != m_State)) continue;
				bool holds = true;
				for (int i = 3; i < t.Length && holds; i++)
					holds = Holds(t[i]);
				if (!holds) continue;
				for (int i = 3; i < t.Length; i++)
					if (m_Controller.m_Triggers.Contains(t[i])) m_Parameters[t[i]] = false;
				m_State = t[2];
				return;
			}
		}

		internal static void UpdateAll()
		{
			s_All.RemoveAll(a => a.m_Destroyed);
			foreach (Animator a in s_All.ToArray())
				if (a.gameObject != null && a.isActiveAndEnabled)
					a.Update();
		}
	}
}
