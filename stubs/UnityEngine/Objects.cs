// Stand-in for the Unity engine, which cannot run here; not Unity's code. Objects, components and
// the transform, with only the members that the game's scripts call.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;

		public static implicit operator bool(Object obj)
		{
			return obj != null && !obj.destroyed;
		}

		/// <summary>
		/// A destroyed component leaves its GameObject; a destroyed GameObject leaves the scene. Either
		/// way its coroutines stop.
		/// </summary>
		public static void Destroy(Object obj)
		{
			obj.destroyed = true;
			Engine.routines.RemoveAll(r => r.owner == obj || r.owner.gameObject == obj);
			Component component = obj as Component;
			if(component != null)
			{
				component.gameObject.components.Remove(component);
			}else{
				Engine.objects.Remove((GameObject)obj);
			}
		}
	}

	public class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		public Transform transform;
		public string tag = "Untagged";
		public bool activeSelf = true;

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public GameObject gameObject { get { return this; } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }

		/// <summary>
		/// An inactive parent hides its children.
		/// </summary>
		public bool activeInHierarchy
		{
			get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		public T GetComponent<T>() where T : Component
		{
			foreach(Component component in components)
			{
				if(component is T)
				{
					return (T)component;
				}
			}
			return null;
		}

		/// <summary>
		/// As Unity does, an object that goes inactive stops its coroutines and its children's.
		/// </summary>
		public void SetActive(bool value)
		{
			activeSelf = value;
			Engine.routines.RemoveAll(r => !r.owner.gameObject.activeInHierarchy);
		}

		public bool CompareTag(string tag)
		{
			return this.tag == tag;
		}

		public static GameObject Find(string name)
		{
			return Engine.objects.Find(g => g.name == name && g.activeInHierarchy);
		}

		/// <summary>
		/// Calls the named method on every MonoBehaviour of this object, enabled or not.
		/// </summary>
		public void SendMessage(string methodName, object value)
		{
			foreach(Component component in components.ToArray())
			{
				if(component is MonoBehaviour)
				{
					Engine.Call(component, methodName, value);
				}
			}
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;

		public Transform transform { get { return gameObject.transform; } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }

		public T GetComponent<T>() where T : Component
		{
			return gameObject.GetComponent<T>();
		}

		public bool CompareTag(string tag)
		{
			return gameObject.CompareTag(tag);
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		public static void print(object message)
		{
			Debug.Log(message);
		}

		/// <summary>
		/// Runs the routine to its first yield now, as Unity does; nothing runs on an inactive object.
		/// </summary>
		public void StartCoroutine(IEnumerator routine)
		{
			if(!gameObject.activeInHierarchy)
			{
				Debug.Log("Error: coroutine not started, " + gameObject.name + " is inactive");
				return;
			}
			Engine.Step(new Engine.Routine { owner = this, steps = routine });
		}

		public void StartCoroutine(string methodName)
		{
			StartCoroutine((IEnumerator)Engine.Call(this, methodName));
		}

		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			Engine.timers.Add(new Engine.Routine { owner = this, method = methodName, at = Engine.time + time, rate = repeatRate });
		}

		public void CancelInvoke(string methodName)
		{
			Engine.timers.RemoveAll(t => t.owner == this && t.method == methodName);
		}
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Vector3 eulerAngles;
		Transform _parent;
		List<Transform> children = new List<Transform>();

		public Transform parent
		{
			get { return _parent; }
			set
			{
				if(_parent != null) _parent.children.Remove(this);
				_parent = value;
				if(value != null) value.children.Add(this);
			}
		}

		public Transform FindChild(string name)
		{
			return children.Find(c => c.gameObject.name == name);
		}

		public void LookAt(Transform target)
		{
			LookAt(target.position);
		}

		public void LookAt(Vector3 worldPosition)
		{
			Vector3 d = worldPosition - position;
			eulerAngles = new Vector3(Degrees(-Math.Atan2(d.y, Math.Sqrt(d.x * d.x + d.z * d.z))), Degrees(Math.Atan2(d.x, d.z)), 0);
		}

		/// <summary>
		/// Moves along the transform's own axes: rotated by roll, then pitch, then yaw.
		/// </summary>
		public void Translate(float x, float y, float z)
		{
			double pitch = eulerAngles.x * Math.PI / 180, yaw = eulerAngles.y * Math.PI / 180, roll = eulerAngles.z * Math.PI / 180;
			double x1 = x * Math.Cos(roll) - y * Math.Sin(roll), y1 = x * Math.Sin(roll) + y * Math.Cos(roll);
			double y2 = y1 * Math.Cos(pitch) - z * Math.Sin(pitch), z2 = y1 * Math.Sin(pitch) + z * Math.Cos(pitch);
			position = position + new Vector3((float)(x1 * Math.Cos(yaw) + z2 * Math.Sin(yaw)), (float)y2, (float)(z2 * Math.Cos(yaw) - x1 * Math.Sin(yaw)));
		}

		static float Degrees(double radians)
		{
			return (float)((radians * 180 / Math.PI + 360) % 360);
		}
	}
}
