// Stand-in for Unity's engine: an animator that runs a small state machine the host builds for each creature prefab.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public struct AnimatorStateInfo
	{
		public int nameHash;
	}

	// Host side: a transition fires when all its conditions hold ("Name": a bool that is true or a trigger that is set,
	// "!Name": a bool that is false) and, if atEnd, once the state's clip has played through.
	public class AnimatorTransition
	{
		public string to;
		public bool atEnd;
		public string[] conditions;
	}

	public class AnimatorState
	{
		public float length = 0.5f;
		public List<AnimatorTransition> transitions = new List<AnimatorTransition>();
		public List<KeyValuePair<float, string>> events = new List<KeyValuePair<float, string>>();
	}

	// Host side: the controller of one creature, states by name, a first state and the transitions from any state.
	public class AnimatorController
	{
		public string first;
		public Dictionary<string, AnimatorState> states = new Dictionary<string, AnimatorState>();
		public List<AnimatorTransition> anyState = new List<AnimatorTransition>();

		public AnimatorState this[string name]
		{
			get
			{
				if (!states.ContainsKey(name)) states[name] = new AnimatorState();
				return states[name];
			}
		}

		public void Add(string from, string to, bool atEnd, params string[] conditions)
		{
			AnimatorTransition t = new AnimatorTransition { to = to, atEnd = atEnd, conditions = conditions };
			if (from == null) anyState.Add(t); else this[from].transitions.Add(t);
			_ = this[to];
		}

		// An animation event: the method is sent to the object at that time of the state's clip.
		public void Event(string state, float time, string method) { this[state].events.Add(new KeyValuePair<float, string>(time, method)); }
	}

	public class Animator : Behaviour
	{
		public AnimatorController runtimeAnimatorController;
		[NonSerialized] string current;
		[NonSerialized] float stateTime;
		[NonSerialized] Dictionary<string, bool> bools = new Dictionary<string, bool>();
		[NonSerialized] HashSet<string> triggers = new HashSet<string>();

		// Host side: the name of the state playing.
		public string currentState { get { if (current == null) current = runtimeAnimatorController.first; return current; } }

		public static int StringToHash(string name)
		{
			uint h = 2166136261;
			foreach (char c in name) h = (h ^ c) * 16777619;
			return (int)h;
		}

		public void SetBool(string name, bool value) { bools[name] = value; }
		public void SetTrigger(string name) { triggers.Add(name); }
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer) { return new AnimatorStateInfo { nameHash = StringToHash("Base Layer." + currentState) }; }
		public void ForceStateNormalizedTime(float normalizedTime) { stateTime = normalizedTime * runtimeAnimatorController.states[currentState].length; }

		bool Holds(AnimatorTransition t)
		{
			foreach (string c in t.conditions)
			{
				bool b;
				bool on = c.StartsWith("!") ? bools.TryGetValue(c.Substring(1), out b) && b : triggers.Contains(c) || bools.TryGetValue(c, out b) && b;
				if (on == c.StartsWith("!")) return false;
			}
			return !t.atEnd || stateTime >= runtimeAnimatorController.states[currentState].length - 1e-4f;
		}

		internal void Tick(float dt)
		{
			AnimatorState s = runtimeAnimatorController.states[currentState];
			float before = stateTime;
			stateTime += dt;
			foreach (KeyValuePair<float, string> e in s.events)
				if (before < e.Key - 1e-4f && e.Key <= stateTime + 1e-4f && !destroyed) gameObject.SendMessage(e.Value, null);
			List<AnimatorTransition> ts = new List<AnimatorTransition>(runtimeAnimatorController.anyState);
			ts.AddRange(s.transitions);
			foreach (AnimatorTransition t in ts)
			{
				if (!Holds(t)) continue;
				foreach (string c in t.conditions) triggers.Remove(c);
				current = t.to;
				stateTime = 0;
				return;
			}
		}
	}
}
