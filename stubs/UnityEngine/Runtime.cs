// Stand-in for the engine's player loop: the scene's objects, the messages Unity sends (found by reflection,
// private ones too), Invoke, coroutines, deferred destruction and level loading, run one frame at a time.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading.Tasks;

namespace UnityEngine
{
	internal static class Runtime
	{
		internal static GameObject s_ComponentOwner;
		private static readonly List<GameObject> s_GameObjects = new List<GameObject>();
		private static readonly List<MonoBehaviour> s_Behaviours = new List<MonoBehaviour>();
		private static readonly List<KeyValuePair<Object, float>> s_ToDestroy = new List<KeyValuePair<Object, float>>();
		private static readonly List<InvokeEntry> s_Invokes = new List<InvokeEntry>();
		private static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
		private static readonly Dictionary<(Type, string, int), MethodInfo> s_MethodCache = new Dictionary<(Type, string, int), MethodInfo>();
		private static int s_LayoutDepth;
		internal static string s_PendingLevel;
		internal static readonly List<AsyncOperation> s_LevelLoads = new List<AsyncOperation>();

		private class InvokeEntry
		{
			public MonoBehaviour Owner;
			public string Method;
			public float Due;
			public float Rate;
		}

		// ---- objects and components ----

		internal static void Register(GameObject go)
		{
			s_GameObjects.Add(go);
		}

		internal static IEnumerable<GameObject> AllGameObjects()
		{
			foreach (GameObject go in s_GameObjects.ToArray())
				if (!go.m_Destroyed)
					yield return go;
		}

		internal static Component CreateComponent(GameObject go, Type type, bool activate)
		{
			if (type.IsAbstract || !typeof(Component).IsAssignableFrom(type))
			{
				Debug.LogError("AddComponent asking for invalid type " + type.Name);
				return null;
			}
			GameObject previous = s_ComponentOwner;
			s_ComponentOwner = go;
			Component c;
			try
			{
				c = (Component)Activator.CreateInstance(type, true);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException);
				return null;
			}
			finally
			{
				s_ComponentOwner = previous;
			}
			c.m_GameObject = go;
			go.m_Components.Add(c);
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null)
			{
				s_Behaviours.Add(mb);
				if (activate) ApplyState(mb);
			}
			return c;
		}

		internal static IEnumerable<Object> FindObjects(Type type)
		{
			foreach (GameObject go in AllGameObjects())
			{
				if (!go.activeInHierarchy) continue;
				if (type.IsInstanceOfType(go)) yield return go;
				foreach (Component c in go.m_Components.ToArray())
					if (!c.m_Destroyed && type.IsInstanceOfType(c))
						yield return c;
			}
		}

		// ---- activation ----

		internal static void BeginLayout()
		{
			s_LayoutDepth++;
		}

		internal static void EndLayout()
		{
			if (--s_LayoutDepth > 0) return;
			foreach (MonoBehaviour mb in s_Behaviours.ToArray())
				ApplyState(mb);
		}

		internal static void UpdateActivation(GameObject go)
		{
			foreach (Transform t in Transform.Walk(go.transform, true))
				foreach (Component c in t.gameObject.m_Components.ToArray())
					if (c is MonoBehaviour)
						ApplyState((MonoBehaviour)c);
		}

		internal static void UpdateEnabled(Behaviour b)
		{
			MonoBehaviour mb = b as MonoBehaviour;
			if (mb != null && mb.m_Awoken) ApplyState(mb);
		}

		// Sends Awake, OnEnable and OnDisable as the component's state asks for.
		private static void ApplyState(MonoBehaviour mb)
		{
			if (mb.m_Destroyed || s_LayoutDepth > 0) return;
			bool active = mb.gameObject.activeInHierarchy;
			if (active)
			{
				if (!mb.m_Awoken)
				{
					mb.m_Awoken = true;
					CallMessage(mb, "Awake", null);
					if (mb.m_Destroyed || !mb.gameObject.activeInHierarchy) return;
				}
				if (mb.enabled && !mb.m_EnableSent)
				{
					mb.m_EnableSent = true;
					CallMessage(mb, "OnEnable", null);
				}
				else if (!mb.enabled && mb.m_EnableSent)
				{
					mb.m_EnableSent = false;
					CallMessage(mb, "OnDisable", null);
				}
			}
			else
			{
				if (mb.m_EnableSent)
				{
					mb.m_EnableSent = false;
					CallMessage(mb, "OnDisable", null);
				}
				StopCoroutines(mb);
			}
		}

		// ---- destruction ----

		internal static void ScheduleDestroy(Object obj, float t)
		{
			if (t <= 0f) obj.m_DestroyPending = true;
			s_ToDestroy.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
		}

		internal static void DestroyNow(Object obj)
		{
			if (obj.m_Destroyed) return;
			GameObject go = obj as GameObject;
			if (go != null)
			{
				List<Transform> all = new List<Transform>(Transform.Walk(go.transform, true));
				foreach (Transform t in all)
					foreach (Component c in t.gameObject.m_Components.ToArray())
						if (c is MonoBehaviour && ((MonoBehaviour)c).m_EnableSent)
						{
							((MonoBehaviour)c).m_EnableSent = false;
							CallMessage((MonoBehaviour)c, "OnDisable", null);
						}
				foreach (Transform t in all)
					foreach (Component c in t.gameObject.m_Components.ToArray())
						if (c is MonoBehaviour && ((MonoBehaviour)c).m_Awoken && !c.m_Destroyed)
							CallMessage((MonoBehaviour)c, "OnDestroy", null);
				if (go.transform.parent != null) go.transform.parent.m_Children.Remove(go.transform);
				foreach (Transform t in all)
				{
					foreach (Component c in t.gameObject.m_Components)
						Forget(c);
					t.gameObject.m_Destroyed = true;
				}
				return;
			}
			Component comp = obj as Component;
			if (comp != null)
			{
				if (comp is Transform)
				{
					Debug.LogError("Can't destroy Transform component of '" + comp.name + "'.");
					return;
				}
				MonoBehaviour mb = comp as MonoBehaviour;
				if (mb != null && mb.m_EnableSent)
				{
					mb.m_EnableSent = false;
					CallMessage(mb, "OnDisable", null);
				}
				if (mb != null && mb.m_Awoken)
					CallMessage(mb, "OnDestroy", null);
				if (comp.m_GameObject != null) comp.m_GameObject.m_Components.Remove(comp);
				Forget(comp);
				return;
			}
			obj.m_Destroyed = true;
		}

		private static void Forget(Component c)
		{
			c.m_Destroyed = true;
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb == null) return;
			s_Behaviours.Remove(mb);
			CancelInvoke(mb, null);
			StopCoroutines(mb);
		}

		private static void ProcessDestroys()
		{
			for (int i = 0; i < s_ToDestroy.Count; i++)
			{
				KeyValuePair<Object, float> entry = s_ToDestroy[i];
				if (entry.Value > Time.time && !entry.Key.m_DestroyPending) continue;
				s_ToDestroy.RemoveAt(i--);
				DestroyNow(entry.Key);
			}
			s_GameObjects.RemoveAll(go => go.m_Destroyed);
		}

		// ---- messages ----

		private static MethodInfo FindMethod(Type type, string name, int argCount)
		{
			(Type, string, int) key = (type, name, argCount);
			MethodInfo found;
			if (s_MethodCache.TryGetValue(key, out found)) return found;
			for (Type t = type; t != null && t.Assembly != typeof(Runtime).Assembly; t = t.BaseType)
			{
				MethodInfo best = null;
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (m.Name != name || m.IsGenericMethodDefinition) continue;
					int n = m.GetParameters().Length;
					if (n > 1) continue;
					if (best == null || n == argCount) best = m;
				}
				if (best != null)
				{
					found = best;
					break;
				}
			}
			s_MethodCache[key] = found;
			return found;
		}

		private static object Invoke(MonoBehaviour mb, MethodInfo m, object value)
		{
			ParameterInfo[] ps = m.GetParameters();
			object[] args = ps.Length == 0 ? null : new object[] { Convert(value, ps[0].ParameterType) };
			try
			{
				return m.Invoke(mb, args);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException);
			}
			catch (ArgumentException e)
			{
				Debug.LogException(e);
			}
			return null;
		}

		private static object Convert(object value, Type target)
		{
			if (value == null) return target.IsValueType ? Activator.CreateInstance(target) : null;
			if (target.IsInstanceOfType(value)) return value;
			if (value is IConvertible && typeof(IConvertible).IsAssignableFrom(target) && !target.IsEnum)
				return System.Convert.ChangeType(value, target);
			return value;
		}

		internal static bool CallMessage(MonoBehaviour mb, string name, object value)
		{
			MethodInfo m = FindMethod(mb.GetType(), name, value == null ? 0 : 1);
			if (m == null) return false;
			object result = Invoke(mb, m, value);
			if (result is IEnumerator) StartCoroutine(mb, (IEnumerator)result);
			return true;
		}

		internal static bool SendMessage(GameObject go, string name, object value)
		{
			if (!go.activeInHierarchy) return false;
			bool received = false;
			foreach (Component c in go.m_Components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb != null && !mb.m_Destroyed)
					received |= CallMessage(mb, name, value);
			}
			return received;
		}

		// Sends a message to every behaviour that is awake on an active object (enabled ones only if asked).
		internal static void Broadcast(string name, object value, bool enabledOnly)
		{
			foreach (MonoBehaviour mb in s_Behaviours.ToArray())
			{
				if (mb.m_Destroyed || !mb.m_Awoken || !mb.gameObject.activeInHierarchy) continue;
				if (enabledOnly && !mb.enabled) continue;
				CallMessage(mb, name, value);
			}
		}

		private static void RunStarts()
		{
			bool any = true;
			while (any)
			{
				any = false;
				foreach (MonoBehaviour mb in s_Behaviours.ToArray())
				{
					if (mb.m_Started || !mb.m_Awoken || mb.m_Destroyed || mb.m_DestroyPending || !mb.isActiveAndEnabled) continue;
					mb.m_Started = true;
					any = true;
					CallMessage(mb, "Start", null);
				}
			}
		}

		private static void RunUpdate(string name)
		{
			foreach (MonoBehaviour mb in s_Behaviours.ToArray())
				if (mb.m_Started && !mb.m_Destroyed && !mb.m_DestroyPending && mb.isActiveAndEnabled)
					CallMessage(mb, name, null);
		}

		// ---- Invoke ----

		internal static void AddInvoke(MonoBehaviour mb, string method, float time, float rate)
		{
			s_Invokes.Add(new InvokeEntry { Owner = mb, Method = method, Due = Time.time + time, Rate = rate });
		}

		internal static void CancelInvoke(MonoBehaviour mb, string method)
		{
			s_Invokes.RemoveAll(e => e.Owner == (object)mb && (method == null || e.Method == method));
		}

		private static void RunInvokes()
		{
			foreach (InvokeEntry e in s_Invokes.ToArray())
			{
				if (!s_Invokes.Contains(e) || e.Due > Time.time) continue;
				if (e.Rate < 0f) s_Invokes.Remove(e);
				else e.Due += Mathf.Max(e.Rate, Time.deltaTime);
				if (e.Owner.m_Destroyed) continue;
				MethodInfo m = FindMethod(e.Owner.GetType(), e.Method, 0);
				if (m == null)
					Debug.LogError("Trying to Invoke method: " + e.Owner.GetType().Name + "." + e.Method + " couldn't be called.");
				else
					Invoke(e.Owner, m, null);
			}
		}

		// ---- coroutines ----

		internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator routine)
		{
			Coroutine co = new Coroutine { m_Routine = routine, m_Owner = mb };
			s_Coroutines.Add(co);
			Step(co);
			return co;
		}

		internal static void StopCoroutines(MonoBehaviour mb)
		{
			foreach (Coroutine co in s_Coroutines)
				if (co.m_Owner == (object)mb)
					co.m_Stopped = true;
		}

		private static void Step(Coroutine co)
		{
			co.m_Waiting = null;
			bool more;
			try
			{
				more = co.m_Routine.MoveNext();
			}
			catch (Exception e)
			{
				Debug.LogException(e);
				more = false;
			}
			if (!more)
			{
				co.m_Done = true;
				return;
			}
			object current = co.m_Routine.Current;
			if (current is WaitForSeconds)
			{
				co.m_WaitUntil = Time.time + ((WaitForSeconds)current).m_Seconds;
				co.m_Waiting = current;
			}
			else if (current is IEnumerator)
				co.m_Waiting = StartCoroutine(co.m_Owner, (IEnumerator)current);
			else
				co.m_Waiting = current;
		}

		private static bool Ready(Coroutine co)
		{
			object w = co.m_Waiting;
			if (w is WaitForSeconds) return Time.time >= co.m_WaitUntil;
			if (w is Coroutine) return ((Coroutine)w).m_Done || ((Coroutine)w).m_Stopped;
			if (w is WWW) return ((WWW)w).isDone;
			if (w is AsyncOperation) return ((AsyncOperation)w).isDone;
			return true;
		}

		private static void RunCoroutines()
		{
			foreach (Coroutine co in s_Coroutines.ToArray())
			{
				if (co.m_Done || co.m_Stopped || co.m_Owner.m_Destroyed) continue;
				if (Ready(co)) Step(co);
			}
			s_Coroutines.RemoveAll(co => co.m_Done || co.m_Stopped || co.m_Owner.m_Destroyed);
		}

		// ---- levels ----

		internal static void LoadLevelNow(string name)
		{
			foreach (GameObject go in AllGameObjects())
				if (go.transform.parent == null && !go.m_DontDestroyOnLoad && !go.m_IsAsset)
					DestroyNow(go);
			s_GameObjects.RemoveAll(go => go.m_Destroyed);
			int index = Application.SetLoadedLevel(name);
			BeginLayout();
			try
			{
				if (Host.LevelLoader != null) Host.LevelLoader(name);
			}
			finally
			{
				EndLayout();
			}
			Broadcast("OnLevelWasLoaded", index, false);
		}

		private static void ProcessLevelLoads()
		{
			foreach (AsyncOperation op in s_LevelLoads.ToArray())
			{
				op.m_Progress = 0.9f;
				if (!op.allowSceneActivation) continue;
				s_LevelLoads.Remove(op);
				LoadLevelNow(op.m_Level);
				op.m_Progress = 1f;
				op.m_IsDone = true;
			}
		}

		// ---- the main thread ----

		// Runs task continuations at once on the main thread, so that a task that has completed calls back
		// before the code that asked for it goes on, and every run repeats exactly.
		private sealed class InlineScheduler : TaskScheduler
		{
			protected override void QueueTask(Task task) { TryExecuteTask(task); }
			protected override bool TryExecuteTaskInline(Task task, bool taskWasPreviouslyQueued) { return TryExecuteTask(task); }
			protected override IEnumerable<Task> GetScheduledTasks() { return new Task[0]; }
		}

		private static readonly InlineScheduler s_Inline = new InlineScheduler();

		internal static void RunOnMainThread(Action action)
		{
			if (TaskScheduler.Current == s_Inline)
			{
				action();
				return;
			}
			Task task = new Task(action);
			task.RunSynchronously(s_Inline);
			if (task.IsFaulted) ExceptionDispatchInfo.Capture(task.Exception.InnerException).Throw();
		}

		// ---- the frame ----

		internal static void RunFrame()
		{
			RunOnMainThread(RunFrameBody);
		}

		private static void RunFrameBody()
		{
			Time.Advance();
			Input.BeginFrame();
			ProcessLevelLoads();
			RunStarts();
			// This stub calls FixedUpdate exactly once a frame, whereas Unity calls it on its own
			// fixed timestep, so one frame may get none or several.
			RunUpdate("FixedUpdate");
			RunUpdate("Update");
			RunInvokes();
			RunCoroutines();
			Animator.UpdateAll();
			RunUpdate("LateUpdate");
			// This stub calls OnGUI once a frame, whereas Unity calls it once for each GUI event,
			// layout and repaint at least, so several times a frame.
			foreach (MonoBehaviour mb in s_Behaviours.ToArray())
				if (mb.m_Awoken && !mb.m_Destroyed && mb.isActiveAndEnabled)
					CallMessage(mb, "OnGUI", null);
			AudioSource.EndFrame();
			ProcessDestroys();
			if (s_PendingLevel != null)
			{
				string level = s_PendingLevel;
				s_PendingLevel = null;
				LoadLevelNow(level);
			}
			Input.EndFrame();
		}

		internal static void Reset()
		{
			foreach (GameObject go in AllGameObjects())
			{
				go.m_Destroyed = true;
				foreach (Component c in go.m_Components)
					c.m_Destroyed = true;
			}
			s_GameObjects.Clear();
			s_Behaviours.Clear();
			s_ToDestroy.Clear();
			s_Invokes.Clear();
			s_Coroutines.Clear();
			s_LevelLoads.Clear();
			s_PendingLevel = null;
			s_LayoutDepth = 0;
		}
	}
}
