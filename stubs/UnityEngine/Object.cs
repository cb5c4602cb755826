// Stand-in for the Unity engine: objects, game objects, components and scripts, written from the
// calls that the game makes. Not Unity's code; see Engine.cs for the frame loop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool mDestroyed;
		string mName;

		public virtual string name { get { return mName; } set { mName = value; } }

		static bool IsNull(Object o) { return (object)o == null || o.mDestroyed; }

		public static implicit operator bool(Object o) { return !IsNull(o); }

		public static bool operator ==(Object a, Object b)
		{
			if (IsNull(a) || IsNull(b)) return IsNull(a) && IsNull(b);
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public static Object Instantiate(Object original)
		{
			// Only a GameObject can be copied: a component passed in fails this cast, whereas
			// Unity clones the component's whole object and returns the copy of that component.
			return Engine.Clone((GameObject)original);
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject tCopy = Engine.Clone((GameObject)original);
			tCopy.transform.position = position;
			tCopy.transform.rotation = rotation;
			return tCopy;
		}

		public static void Destroy(Object obj)
		{
			if (obj) Engine.mPendingDestroys.Add(obj);
		}

		public static void DontDestroyOnLoad(Object obj)
		{
			GameObject tObject = obj as GameObject ?? ((Component)obj).gameObject;
			// The root is kept even when obj is a child; Unity applies DontDestroyOnLoad only to
			// root objects and warns otherwise.
			tObject.transform.root.gameObject.mKept = true;
		}

		public static T FindObjectOfType<T>() where T : Object
		{
			foreach (Component tComponent in Engine.mComponents)
				if (tComponent is T tFound && tComponent.gameObject.activeInHierarchy) return tFound;
			return null;
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> mComponents = new List<Component>();
		internal bool mActiveSelf = true;
		internal bool mKept;
		internal bool mPrefab;

		public Transform transform { get; }

		public GameObject() : this("New Game Object") { }

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform();
			Attach(transform);
			Engine.mObjects.Add(this);
		}

		internal void Attach(Component component)
		{
			component.gameObject = this;
			mComponents.Add(component);
			Engine.mComponents.Add(component);
		}

		public GameObject gameObject { get { return this; } }

		public bool activeSelf { get { return mActiveSelf; } }

		public bool activeInHierarchy
		{
			get
			{
				return !mDestroyed && !mPrefab && mActiveSelf
					&& (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
			}
		}

		public void SetActive(bool value)
		{
			if (value == mActiveSelf) return;
			List<MonoBehaviour> tScripts = Engine.ScriptsUnder(this);
			List<bool> tWasActive = tScripts.ConvertAll(s => s.gameObject.activeInHierarchy);
			mActiveSelf = value;
			for (int i = 0; i < tScripts.Count; i++)
			{
				bool tActive = tScripts[i].gameObject.activeInHierarchy;
				if (tActive && !tWasActive[i]) Engine.Wake(tScripts[i]);
				else if (!tActive && tWasActive[i]) Engine.Sleep(tScripts[i]);
			}
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T tComponent = new T();
			Attach(tComponent);
			if (tComponent is MonoBehaviour tScript && Engine.mLoading == 0 && activeInHierarchy) Engine.Wake(tScript);
			return tComponent;
		}

		public T GetComponent<T>()
		{
			foreach (Component tComponent in mComponents)
				if (tComponent is T tFound && !tComponent.mDestroyed) return tFound;
			return default(T);
		}

		public static GameObject Find(string name)
		{
			foreach (GameObject tObject in Engine.mObjects)
				if (tObject.name == name && tObject.activeInHierarchy) return tObject;
			return null;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform { get { return gameObject.transform; } }

		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
	}

	public class Behaviour : Component
	{
		bool mEnabled = true;

		public bool enabled
		{
			get { return mEnabled; }
			set
			{
				if (value == mEnabled) return;
				mEnabled = value;
				if (this is MonoBehaviour tScript && tScript.mAwoken && gameObject.activeInHierarchy)
					Engine.Send(tScript, value ? "OnEnable" : "OnDisable");
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool mAwoken;
		internal bool mStarted;

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			return Engine.StartCoroutine(this, routine);
		}

		public Coroutine StartCoroutine(string methodName)
		{
			MethodInfo tMethod = Engine.Message(GetType(), methodName);
			return Engine.StartCoroutine(this, (IEnumerator)tMethod.Invoke(this, null));
		}

		public void Invoke(string methodName, float time)
		{
			Engine.mInvokes.Add(new Engine.Invocation { mOwner = this, mMethod = methodName, mDue = Time.time + time, mRepeat = -1 });
		}

		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			Engine.mInvokes.Add(new Engine.Invocation { mOwner = this, mMethod = methodName, mDue = Time.time + time, mRepeat = repeatRate });
		}

		public static void print(object message) { Debug.Log(message); }
	}

	public class Coroutine
	{
		internal MonoBehaviour mOwner;
		internal IEnumerator mRoutine;
		internal int mFrame;
		internal float mWake;
		internal bool mEndOfFrame;
	}

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float mSeconds;
		public WaitForSeconds(float seconds) { mSeconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction { }

	public class Transform : Component
	{
		Transform mParent;
		internal readonly List<Transform> mChildren = new List<Transform>();

		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		public Quaternion rotation = Quaternion.identity;

		public Vector3 position
		{
			// World position is the sum of local positions up the chain; unlike Unity, the
			// parent's rotation and scale are ignored.
			get { return mParent == null ? localPosition : mParent.position + localPosition; }
			set { localPosition = mParent == null ? value : value - mParent.position; }
		}

		/// <summary>Setting the parent keeps the world position.</summary>
		public Transform parent
		{
			get { return mParent; }
			set
			{
				Vector3 tPosition = position;
				if (mParent != null) mParent.mChildren.Remove(this);
				mParent = value;
				if (mParent != null) mParent.mChildren.Add(this);
				position = tPosition;
			}
		}

		public Transform root { get { return mParent == null ? this : mParent.root; } }

		public void Translate(Vector3 translation) { localPosition += translation; }
	}
}
