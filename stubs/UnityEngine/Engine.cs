// Stand-in for the Unity engine: the one class that only the stand-in has. It does the player's
// part: the scenes by build index, the frame loop with its messages, invokes and coroutines, the
// input of the next frame and a record of what each frame drew. Not Unity's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal class Invocation
		{
			internal MonoBehaviour mOwner;
			internal string mMethod;
			internal float mDue;
			internal float mRepeat;
		}

		/// <summary>One thing a frame drew: a "button" (style name, its background and text) or a
		/// "texture", with its rect on screen in GUI pixels.</summary>
		public class Drawn
		{
			public string Kind;
			public string Name;
			public string Background;
			public string Text;
			public Rect Rect;
		}

		internal static readonly List<GameObject> mObjects = new List<GameObject>();
		internal static readonly List<Component> mComponents = new List<Component>();
		internal static readonly List<Object> mPendingDestroys = new List<Object>();
		internal static readonly List<Invocation> mInvokes = new List<Invocation>();
		internal static readonly List<Coroutine> mCoroutines = new List<Coroutine>();
		internal static int mLoading;
		internal static int mFrame;
		static readonly Dictionary<int, Action> mScenes = new Dictionary<int, Action>();
		static readonly Dictionary<(Type, string), MethodInfo> mMessages = new Dictionary<(Type, string), MethodInfo>();
		static int mPendingScene = -1;

		internal static Vector3 mMouse, mMousePrevious;
		internal static bool mHeld, mHeldPrevious;
		internal static readonly HashSet<KeyCode> mKeysDown = new HashSet<KeyCode>();
		internal static readonly HashSet<KeyCode> mKeysUp = new HashSet<KeyCode>();
		static Collider mPressCollider;

		public static readonly List<Drawn> LastFrame = new List<Drawn>();
		internal static readonly List<Drawn> mDrawing = new List<Drawn>();

		public static Resolution DisplayResolution = new Resolution { width = 1920, height = 1080 };
		public static bool HasQuit { get; internal set; }
		public static IEnumerable<GameObject> Objects { get { return mObjects.ToArray(); } }

		/// <summary>Forgets every object, scene, input and the time: a fresh engine with a screen of
		/// that size.</summary>
		public static void Reset(int width, int height)
		{
			mObjects.Clear(); mComponents.Clear(); mPendingDestroys.Clear(); mInvokes.Clear(); mCoroutines.Clear();
			mScenes.Clear(); LastFrame.Clear(); mDrawing.Clear(); mKeysDown.Clear(); mKeysUp.Clear();
			mLoading = 0; mFrame = 0; mPendingScene = -1; HasQuit = false;
			mHeld = mHeldPrevious = false; mMouse = mMousePrevious = Vector3.zero;
			Time.time = 0; Time.deltaTime = 1f / 60f;
			Screen.SetResolution(width, height, false);
			PlayerPrefs.Load(null);
		}

		public static void RegisterScene(int buildIndex, Action build) { mScenes[buildIndex] = build; }

		/// <summary>Destroys every object not kept by DontDestroyOnLoad and builds the scene.</summary>
		public static void LoadScene(int buildIndex)
		{
			foreach (GameObject tObject in mObjects.ToArray())
				if (tObject.transform.parent == null && !tObject.mKept) DestroyNow(tObject);
			Build(mScenes[buildIndex]);
		}

		internal static void RequestScene(int buildIndex) { mPendingScene = buildIndex; }

		/// <summary>Runs build with Awake held back, then wakes what it made, in order.</summary>
		public static void Build(Action build)
		{
			int tFirst = mComponents.Count;
			mLoading++;
			try { build(); }
			finally { mLoading--; }
			foreach (Component tComponent in mComponents.GetRange(tFirst, mComponents.Count - tFirst))
				if (tComponent is MonoBehaviour tScript && !tScript.mDestroyed && tScript.gameObject.activeInHierarchy) Wake(tScript);
		}

		/// <summary>Marks an object and its children as a prefab: it never runs, its copies do.</summary>
		public static void MakePrefab(GameObject prefab) { prefab.mPrefab = true; }

		/// <summary>The pointer (screen pixels, origin bottom-left) and the left button for the next frame.</summary>
		public static void SetPointer(float x, float y, bool held) { mMouse = new Vector3(x, y, 0); mHeld = held; }

		public static void PressKey(KeyCode key) { mKeysDown.Add(key); }

		public static void ReleaseKey(KeyCode key) { mKeysUp.Add(key); }

		// ---- life cycle

		internal static MethodInfo Message(Type type, string name)
		{
			if (!mMessages.TryGetValue((type, name), out MethodInfo tMethod))
			{
				tMethod = type.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
				mMessages[(type, name)] = tMethod;
			}
			return tMethod;
		}

		internal static void Send(MonoBehaviour script, string message)
		{
			MethodInfo tMethod = Message(script.GetType(), message);
			if (tMethod != null) Call(script, tMethod);
		}

		static void Call(MonoBehaviour script, MethodInfo method)
		{
			try { method.Invoke(script, null); }
			catch (TargetInvocationException e)
			{
				Console.WriteLine("Exception in " + script.GetType().Name + "." + method.Name + ": " + e.InnerException);
			}
		}

		internal static void Wake(MonoBehaviour script)
		{
			if (!script.mAwoken)
			{
				script.mAwoken = true;
				Send(script, "Awake");
			}
			if (script.enabled && !script.mDestroyed) Send(script, "OnEnable");
		}

		internal static void Sleep(MonoBehaviour script)
		{
			if (script.mAwoken && script.enabled) Send(script, "OnDisable");
			mCoroutines.RemoveAll(c => c.mOwner == script);
		}

		internal static List<MonoBehaviour> ScriptsUnder(GameObject root)
		{
			List<MonoBehaviour> tScripts = new List<MonoBehaviour>();
			foreach (Component tComponent in mComponents)
				if (tComponent is MonoBehaviour tScript && IsUnder(tScript.transform, root.transform)) tScripts.Add(tScript);
			return tScripts;
		}

		static bool IsUnder(Transform transform, Transform root)
		{
			for (Transform t = transform; t != null; t = t.parent) if (t == root) return true;
			return false;
		}

		static bool Runs(MonoBehaviour script)
		{
			return !script.mDestroyed && script.enabled && script.gameObject.activeInHierarchy;
		}

		// ---- copies

		internal static GameObject Clone(GameObject original)
		{
			Dictionary<Object, Object> tMap = new Dictionary<Object, Object>();
			GameObject tCopy = null;
			Build(() =>
			{
				tCopy = CloneTree(original, null, tMap);
				tCopy.name = original.name + "(Clone)";
				foreach (KeyValuePair<Object, Object> tPair in tMap)
					if (tPair.Key is Component tSource && !(tSource is Transform)) CopyFields(tSource, (Component)tPair.Value, tMap);
			});
			return tCopy;
		}

		static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject tCopy = new GameObject(source.name);
			tCopy.mActiveSelf = source.mActiveSelf;
			tCopy.transform.parent = parent;
			tCopy.transform.localPosition = source.transform.localPosition;
			tCopy.transform.localScale = source.transform.localScale;
			tCopy.transform.rotation = source.transform.rotation;
			map[source] = tCopy;
			map[source.transform] = tCopy.transform;
			foreach (Component tComponent in source.mComponents)
			{
				if (tComponent is Transform || tComponent.mDestroyed) continue;
				Component tNew = (Component)Activator.CreateInstance(tComponent.GetType());
				tCopy.Attach(tNew);
				map[tComponent] = tNew;
			}
			foreach (Transform tChild in source.transform.mChildren.ToArray())
				CloneTree(tChild.gameObject, tCopy.transform, map);
			return tCopy;
		}

		/// <summary>Copies the fields that the scripts and components declare; a reference into the
		/// original points into the copy, and an array is copied.</summary>
		static void CopyFields(Component source, Component copy, Dictionary<Object, Object> map)
		{
			// Every field declared below Component or MonoBehaviour is copied, private ones
			// included, whereas Unity's Instantiate copies only serialized fields; arrays are
			// cloned shallowly here, so references inside them still point at the original's
			// objects.
			for (Type t = source.GetType(); t != typeof(Component) && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				foreach (FieldInfo tField in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					object tValue = tField.GetValue(source);
					if (tValue is Object tObject && map.TryGetValue(tObject, out Object tMapped)) tValue = tMapped;
					else if (tValue is Array tArray) tValue = tArray.Clone();
					tField.SetValue(copy, tValue);
				}
			}
		}

		// ---- coroutines and invokes

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine tCoroutine = new Coroutine { mOwner = owner, mRoutine = routine };
			Resume(tCoroutine);
			return tCoroutine;
		}

		static void Resume(Coroutine coroutine)
		{
			mCoroutines.Remove(coroutine);
			if (coroutine.mOwner.mDestroyed || !coroutine.mRoutine.MoveNext()) return;
			object tWait = coroutine.mRoutine.Current;
			coroutine.mFrame = mFrame + 1;
			coroutine.mWake = tWait is WaitForSeconds tSeconds ? Time.time + tSeconds.mSeconds : 0;
			coroutine.mEndOfFrame = tWait is WaitForEndOfFrame;
			mCoroutines.Add(coroutine);
		}

		static void RunCoroutines(bool endOfFrame)
		{
			foreach (Coroutine tCoroutine in mCoroutines.ToArray())
			{
				if (!mCoroutines.Contains(tCoroutine) || tCoroutine.mEndOfFrame != endOfFrame) continue;
				if (endOfFrame || (tCoroutine.mFrame <= mFrame && Time.time >= tCoroutine.mWake)) Resume(tCoroutine);
			}
		}

		static void RunInvokes()
		{
			foreach (Invocation tInvoke in mInvokes.ToArray())
			{
				if (tInvoke.mOwner.mDestroyed) { mInvokes.Remove(tInvoke); continue; }
				if (Time.time < tInvoke.mDue) continue;
				if (tInvoke.mRepeat < 0) mInvokes.Remove(tInvoke);
				else tInvoke.mDue += tInvoke.mRepeat;
				// A method name the script lacks gives a null MethodInfo whose call throws out of
				// Step, since only TargetInvocationException is caught; Unity only logs that the
				// invoke could not be called.
				Call(tInvoke.mOwner, Message(tInvoke.mOwner.GetType(), tInvoke.mMethod));
			}
		}

		// ---- destroying

		static void DestroyNow(Object obj)
		{
			if (obj.mDestroyed) return;
			if (obj is GameObject tObject)
			{
				foreach (MonoBehaviour tScript in ScriptsUnder(tObject))
				{
					if (tScript.gameObject.activeInHierarchy) Sleep(tScript);
					if (tScript.mAwoken) Send(tScript, "OnDestroy");
				}
				foreach (Transform tChild in tObject.transform.mChildren.ToArray()) DestroyNow(tChild.gameObject);
				if (tObject.transform.parent != null) tObject.transform.parent.mChildren.Remove(tObject.transform);
				foreach (Component tComponent in tObject.mComponents) { tComponent.mDestroyed = true; mComponents.Remove(tComponent); }
				tObject.mDestroyed = true;
				mObjects.Remove(tObject);
			}
			else if (obj is Component tComponent)
			{
				// Destroying a single script sends OnDisable only, with no OnDestroy, whereas
				// Unity also sends OnDestroy to a script that was awake.
				if (tComponent is MonoBehaviour tScript && tScript.gameObject.activeInHierarchy) Sleep(tScript);
				tComponent.mDestroyed = true;
				mComponents.Remove(tComponent);
				tComponent.gameObject.mComponents.Remove(tComponent);
			}
		}

		// ---- the frame

		/// <summary>One frame at 60 a second: Start, mouse messages, Update, invokes, coroutines,
		/// OnGUI, end-of-frame coroutines, destroys and a pending scene load.</summary>
		public static void Step()
		{
			mFrame++;
			// Every frame lasts exactly 1/60 s, so 60 Steps advance Time.time by 1 s whatever the
			// real time; Unity measures deltaTime from the clock.
			Time.deltaTime = 1f / 60f;
			Time.time += Time.deltaTime;
			List<MonoBehaviour> tScripts = new List<MonoBehaviour>();
			foreach (Component tComponent in mComponents) if (tComponent is MonoBehaviour tScript) tScripts.Add(tScript);

			foreach (MonoBehaviour tScript in tScripts)
				if (Runs(tScript) && !tScript.mStarted) { tScript.mStarted = true; Send(tScript, "Start"); }
			MouseMessages();
			foreach (MonoBehaviour tScript in tScripts)
				if (Runs(tScript) && tScript.mStarted) Send(tScript, "Update");
			RunInvokes();
			RunCoroutines(false);

			mDrawing.Clear();
			GUI.BeginFrame(Input.GetMouseButtonDown(0), Input.GetMouseButtonUp(0));
			foreach (MonoBehaviour tScript in tScripts)
				if (Runs(tScript) && tScript.mStarted) Send(tScript, "OnGUI");
			LastFrame.Clear();
			LastFrame.AddRange(mDrawing);
			RunCoroutines(true);

			foreach (Object tObject in mPendingDestroys.ToArray()) DestroyNow(tObject);
			mPendingDestroys.Clear();
			if (mPendingScene >= 0)
			{
				int tScene = mPendingScene;
				mPendingScene = -1;
				LoadScene(tScene);
			}
			mMousePrevious = mMouse;
			mHeldPrevious = mHeld;
			mKeysDown.Clear();
			mKeysUp.Clear();
		}

		/// <summary>OnMouseUpAsButton goes to the object whose collider was under the pointer at the
		/// press and at the release.</summary>
		static void MouseMessages()
		{
			if (Input.GetMouseButtonDown(0)) mPressCollider = PointerCollider();
			if (!Input.GetMouseButtonUp(0)) return;
			Collider tCollider = PointerCollider();
			if (tCollider != null && tCollider == mPressCollider)
				foreach (Component tComponent in tCollider.gameObject.mComponents.ToArray())
					if (tComponent is MonoBehaviour tScript && Runs(tScript)) Send(tScript, "OnMouseUpAsButton");
			mPressCollider = null;
		}

		static Collider PointerCollider()
		{
			Camera tCamera = Camera.main;
			if (tCamera == null || !Physics.Raycast(tCamera.ScreenPointToRay(Input.mousePosition), out RaycastHit tHit)) return null;
			return tHit.collider;
		}
	}
}
