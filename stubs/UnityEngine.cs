// Stand-in for the Unity 4.6 engine (UnityEngine, UnityEngine.UI, UnityEngine.Advertisements): a plain host that
// lets the game's scripts run on .NET. It calls scripts by name through reflection as Unity does, runs frames,
// time, coroutines and invokes, loads the scenes of ProjectSettings/EditorBuildSettings.asset, and keeps what the
// scripts set or ask for (sounds, animations, GUI draws, URLs) so that a run can read it. Nothing is rendered and
// no physics is simulated. The static class Host is the handle through which the example and the tests play the
// host's part.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public enum KeyCode { Escape = 27 }
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
	public enum RuntimePlatform { OSXEditor = 0, WindowsEditor = 7, IPhonePlayer = 8, Android = 11 }
	public enum ScreenOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, Landscape = 3 }
	public enum AudioRolloffMode { Logarithmic, Linear }
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
	public enum FontStyle { Normal, Bold }
	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }
	public enum Space { World, Self }
	public enum RigidbodyInterpolation { None, Interpolate }
	public enum CollisionDetectionMode { Discrete, Continuous, ContinuousDynamic }

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute { }

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName) { }
	}

	public class Object
	{
		internal bool destroyed;
		string objectName;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		public static implicit operator bool(Object exists) { return !IsNull(exists); }
		public static bool operator ==(Object x, Object y)
		{
			bool xNull = IsNull(x), yNull = IsNull(y);
			if (xNull || yNull)
				return xNull && yNull;
			return ReferenceEquals(x, y);
		}
		public static bool operator !=(Object x, Object y) { return !(x == y); }
		public override bool Equals(object other) { return other is Object o ? this == o : other == null && IsNull(this); }
		public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }
		/// <summary>
		/// Unity prints the full type name, as in "Player (UnityEngine.GameObject)"; this gives the
		/// bare name, "Player (GameObject)".
		/// </summary>
		public override string ToString() { return name + " (" + GetType().Name + ")"; }
		static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }

		public static void Destroy(Object obj) { Engine.Destroy(obj, 0f); }
		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			if (go != null)
				go.transform.root.gameObject.keptOnLoad = true;
		}
		public static Object Instantiate(Object original) { return Engine.Instantiate(original, null, null); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Engine.Instantiate(original, position, rotation); }
		public static Object FindObjectOfType(Type type) { return FindObjectsOfType(type).FirstOrDefault(); }
		public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
		public static Object[] FindObjectsOfType(Type type)
		{
			// Only components are searched, so asking for typeof(GameObject) gives an empty array,
			// where Unity returns every active GameObject.
			Object[] found = Engine.LiveObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.components)
				.Where(c => type.IsInstanceOfType(c) && !c.destroyed).Cast<Object>().ToArray();
			// Unity's array has the asked element type, so scripts may cast it (e.g. to AudioListener[]).
			Object[] typed = (Object[])Array.CreateInstance(type, found.Length);
			Array.Copy(found, typed, found.Length);
			return typed;
		}
		public static T[] FindObjectsOfType<T>() where T : Object { return FindObjectsOfType(typeof(T)).Cast<T>().ToArray(); }
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool keptOnLoad, isAsset;
		bool active = true;
		Transform ownTransform;

		public GameObject(string name)
		{
			this.name = name;
			ownTransform = new Transform();
			ownTransform.owner = this;
			components.Add(ownTransform);
			Engine.Register(this);
		}
		public GameObject(string name, params Type[] components) : this(name)
		{
			foreach (Type t in components)
				AddComponent(t);
		}

		public string tag { get; set; } = "Untagged";
		public int layer { get; set; }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy
		{
			get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}
		public GameObject gameObject { get { return this; } }
		public Transform transform { get { return ownTransform; } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public Light light { get { return GetComponent<Light>(); } }
		public GUITexture guiTexture { get { return GetComponent<GUITexture>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }

		public void SetActive(bool value)
		{
			if (value == active)
				return;
			List<Behaviour> wasRunning = value ? null : Engine.RunningBehaviours(this);
			active = value;
			if (value)
				Engine.AwakePass();
			else
				foreach (Behaviour b in wasRunning)
					Engine.Disable(b);
		}

		public static GameObject Find(string name)
		{
			string[] path = name.Trim('/').Split('/');
			foreach (GameObject g in Engine.LiveObjects())
			{
				if (!g.activeInHierarchy || g.name != path[path.Length - 1])
					continue;
				Transform t = g.transform;
				bool fits = true;
				for (int i = path.Length - 2; i >= 0 && fits; i--)
				{
					t = t.parent;
					fits = t != null && t.name == path[i];
				}
				if (fits && (!name.StartsWith("/") || t.parent == null))
					return g;
			}
			return null;
		}
		public static GameObject FindWithTag(string tag) { return FindGameObjectWithTag(tag); }
		public static GameObject FindGameObjectWithTag(string tag) { return FindGameObjectsWithTag(tag).FirstOrDefault(); }
		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			return Engine.LiveObjects().Where(g => g.activeInHierarchy && g.tag == tag).ToArray();
		}

		/// <summary>
		/// A name that matches no Component type passes null to Activator and throws, where Unity
		/// logs an error and returns null.
		/// </summary>
		public Component AddComponent(string className) { return AddComponent(Engine.TypeByName(className)); }
		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type componentType)
		{
			Component c = (Component)Activator.CreateInstance(componentType, true);
			c.owner = this;
			components.Add(c);
			if (c is Behaviour)
				Engine.AwakePass();
			return c;
		}

		public Component GetComponent(string type) { Type t = Engine.TypeByName(type); return t == null ? null : GetComponent(t); }
		public Component GetComponent(Type type) { return components.FirstOrDefault(c => type.IsInstanceOfType(c) && !c.destroyed); }
		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }
		public T[] GetComponents<T>() where T : Component { return components.OfType<T>().Where(c => !c.destroyed).ToArray(); }
		public T[] GetComponentsInChildren<T>() where T : Component { return GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) where T : Component
		{
			List<T> found = new List<T>();
			if (includeInactive || activeInHierarchy)
			{
				found.AddRange(GetComponents<T>());
				foreach (Transform child in transform)
					found.AddRange(child.gameObject.GetComponentsInChildren<T>(includeInactive));
			}
			return found.ToArray();
		}

		public void SendMessage(string methodName) { Engine.Send(this, methodName, null, false, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, object value) { Engine.Send(this, methodName, value, true, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, SendMessageOptions options) { Engine.Send(this, methodName, null, false, options); }
		public void SendMessage(string methodName, object value, SendMessageOptions options) { Engine.Send(this, methodName, value, true, options); }
	}

	public class Component : Object
	{
		internal GameObject owner;

		public override string name { get { return owner.name; } set { owner.name = value; } }
		public GameObject gameObject { get { return owner; } }
		public Transform transform { get { return owner.transform; } }
		public string tag { get { return owner.tag; } set { owner.tag = value; } }
		public AudioSource audio { get { return owner.audio; } }
		public Rigidbody rigidbody { get { return owner.rigidbody; } }
		public Animation animation { get { return owner.animation; } }
		public Light light { get { return owner.light; } }
		public Renderer renderer { get { return owner.renderer; } }
		public Collider collider { get { return owner.collider; } }

		public Component GetComponent(string type) { return owner.GetComponent(type); }
		public T GetComponent<T>() where T : Component { return owner.GetComponent<T>(); }
		public T[] GetComponents<T>() where T : Component { return owner.GetComponents<T>(); }
		public T[] GetComponentsInChildren<T>() where T : Component { return owner.GetComponentsInChildren<T>(); }
		public void SendMessage(string methodName) { owner.SendMessage(methodName); }
		public void SendMessage(string methodName, object value) { owner.SendMessage(methodName, value); }
	}

	public class Behaviour : Component
	{
		bool isEnabled = true;
		internal bool awoken, started, running;

		public bool enabled
		{
			get { return isEnabled; }
			set
			{
				if (value == isEnabled)
					return;
				isEnabled = value;
				if (value)
					Engine.AwakePass();
				else
					Engine.Disable(this);
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal readonly List<Engine.Invocation> invokes = new List<Engine.Invocation>();

		public static void print(object message) { Debug.Log(message); }
		public void Invoke(string methodName, float time) { InvokeRepeating(methodName, time, -1f); }
		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			invokes.Add(new Engine.Invocation { method = methodName, due = Time.time + time, repeat = repeatRate });
		}
		public void CancelInvoke() { invokes.Clear(); }
		/// <summary>
		/// The routine starts even when the object is inactive, where Unity refuses to start it and
		/// logs an error.
		/// </summary>
		public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine); }
		public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }
		public Coroutine StartCoroutine(string methodName, object value)
		{
			// A name with no matching method leaves m null and throws a NullReferenceException,
			// where Unity logs that the coroutine couldn't be started.
			MethodInfo m = Engine.FindMethod(GetType(), methodName);
			object[] args = m.GetParameters().Length == 0 ? null : new[] { value };
			Coroutine c = StartCoroutine((IEnumerator)m.Invoke(this, args));
			return c;
		}
	}

	public class Transform : Component, IEnumerable
	{
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();

		public Vector3 localPosition { get; set; }
		public Quaternion localRotation { get; set; } = Quaternion.identity;
		public Vector3 localScale { get; set; } = Vector3.one;

		public Transform parent { get { return parentTransform; } set { SetParent(value, true); } }
		public void SetParent(Transform parent) { SetParent(parent, true); }
		/// <summary>
		/// Reparenting sends no OnEnable or OnDisable here, though it can change activeInHierarchy;
		/// Unity sends them when moving under an inactive parent, or out from under one, changes
		/// it.
		/// </summary>
		public void SetParent(Transform parent, bool worldPositionStays)
		{
			Vector3 p = position;
			Quaternion r = rotation;
			Vector3 s = WorldScale(this);
			parentTransform?.children.Remove(this);
			parentTransform = parent;
			parent?.children.Add(this);
			if (worldPositionStays)
			{
				position = p;
				rotation = r;
				Vector3 ps = WorldScale(parent);
				localScale = new Vector3(s.x / ps.x, s.y / ps.y, s.z / ps.z);
			}
		}
		static Vector3 WorldScale(Transform t)
		{
			if (t == null)
				return Vector3.one;
			Vector3 p = WorldScale(t.parentTransform);
			return new Vector3(t.localScale.x * p.x, t.localScale.y * p.y, t.localScale.z * p.z);
		}
		public Transform root { get { return parentTransform == null ? this : parentTransform.root; } }
		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }
		public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }
		public Transform Find(string name)
		{
			Transform t = this;
			foreach (string part in name.Split('/'))
			{
				t = t.children.FirstOrDefault(c => c.name == part);
				if (t == null)
					return null;
			}
			return t;
		}
		public Transform FindChild(string name) { return Find(name); }

		public Matrix4x4 localToWorldMatrix
		{
			get
			{
				Matrix4x4 local = Matrix4x4.TRS(localPosition, localRotation, localScale);
				return parentTransform == null ? local : parentTransform.localToWorldMatrix * local;
			}
		}
		public Matrix4x4 worldToLocalMatrix { get { return localToWorldMatrix.inverse; } }
		public Vector3 position
		{
			get { return parentTransform == null ? localPosition : parentTransform.localToWorldMatrix.MultiplyPoint3x4(localPosition); }
			set { localPosition = parentTransform == null ? value : parentTransform.worldToLocalMatrix.MultiplyPoint3x4(value); }
		}
		public Quaternion rotation
		{
			get { return parentTransform == null ? localRotation : parentTransform.rotation * localRotation; }
			set { localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
		}
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		public Vector3 localEulerAngles { get { return localRotation.eulerAngles; } set { localRotation = Quaternion.Euler(value); } }
		public Vector3 forward { get { return rotation * Vector3.forward; } set { rotation = Quaternion.LookRotation(value); } }

		public Vector3 TransformDirection(Vector3 direction) { return rotation * direction; }
		public void Rotate(float xAngle, float yAngle, float zAngle) { Rotate(new Vector3(xAngle, yAngle, zAngle), Space.Self); }
		public void Rotate(float xAngle, float yAngle, float zAngle, Space relativeTo) { Rotate(new Vector3(xAngle, yAngle, zAngle), relativeTo); }
		public void Rotate(Vector3 eulerAngles, Space relativeTo)
		{
			if (relativeTo == Space.Self)
				localRotation = localRotation * Quaternion.Euler(eulerAngles);
			else
				rotation = Quaternion.Euler(eulerAngles) * rotation;
		}
		public void Translate(float x, float y, float z) { Translate(new Vector3(x, y, z), Space.Self); }
		public void Translate(Vector3 translation, Space relativeTo)
		{
			position = position + (relativeTo == Space.Self ? TransformDirection(translation) : translation);
		}
		public void LookAt(Transform target) { LookAt(target.position); }
		public void LookAt(Vector3 worldPosition)
		{
			Vector3 d = worldPosition - position;
			if (d.sqrMagnitude > 0f)
				rotation = Quaternion.LookRotation(d);
		}
	}

	public struct RaycastHit
	{
		public Collider collider { get; set; }
		public Vector3 point { get; set; }
		public Vector3 normal { get; set; }
		public float distance { get; set; }
	}

	public struct Touch
	{
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public TouchPhase phase { get; set; }
	}

	public struct ContactPoint
	{
		public Vector3 point { get; set; }
		public Collider thisCollider { get; set; }
		public Collider otherCollider { get; set; }
	}

	public class Collision
	{
		public Collider collider { get; set; }
		public ContactPoint[] contacts { get; set; }
		public GameObject gameObject { get { return collider.gameObject; } }
	}

	public struct CombineInstance
	{
		public Mesh mesh { get; set; }
		public Matrix4x4 transform { get; set; }
	}

	public struct WheelHit
	{
	}

	public class Texture : Object
	{
		public int width { get; set; } = 128;
		public int height { get; set; } = 128;
	}

	public sealed class Texture2D : Texture
	{
		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
		}
	}

	public sealed class Sprite : Object
	{
		public Texture2D texture { get; private set; }
		public Rect rect { get; private set; }
		public Rect textureRect { get { return rect; } }
		public Vector2 pivot { get; private set; }
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
		{
			return new Sprite { texture = texture, rect = rect, pivot = pivot, name = texture == null ? "" : texture.name };
		}
	}

	public class Material : Object
	{
		public Color color { get; set; } = Color.white;
	}

	public sealed class Mesh : Object
	{
		public CombineInstance[] combined { get; private set; }
		/// <summary>
		/// Only the array is kept: no vertices are merged into the mesh, where Unity builds the
		/// combined geometry.
		/// </summary>
		public void CombineMeshes(CombineInstance[] combine, bool mergeSubMeshes, bool useMatrices) { combined = combine; }
	}

	public sealed class GUIStyleState
	{
		public Texture2D background { get; set; }
	}

	public sealed class GUIStyle
	{
		/// <summary>
		/// Unity's new GUIStyle has no background texture in its states; here each state starts
		/// with a blank 128 by 128 one.
		/// </summary>
		public GUIStyleState normal { get; set; } = new GUIStyleState { background = Resources.Blank("normal") };
		public GUIStyleState active { get; set; } = new GUIStyleState { background = Resources.Blank("active") };
		public int fontSize { get; set; }
		public FontStyle fontStyle { get; set; }
	}

	public sealed class GUISkin : Object
	{
		public GUIStyle button { get; set; } = new GUIStyle();
		public GUIStyle label { get; set; } = new GUIStyle();
	}

	public sealed class AudioClip : Object
	{
		public float length { get; set; } = 1f;
	}

	public sealed class AudioSource : Behaviour
	{
		float playedAt = float.NegativeInfinity;
		bool playing;

		public AudioClip clip { get; set; }
		public bool loop { get; set; }
		public float pitch { get; set; } = 1f;
		public float volume { get; set; } = 1f;
		/// <summary>
		/// Nothing plays on awake here: the flag is only stored, while Unity starts the clip when
		/// the source is enabled.
		/// </summary>
		public bool playOnAwake { get; set; } = true;
		public AudioRolloffMode rolloffMode { get; set; }
		/// <summary>Every clip this source was told to play, in order (Play records its clip).</summary>
		public readonly List<AudioClip> played = new List<AudioClip>();

		/// <summary>
		/// A clip counts as playing for its length in scaled game time, ignoring pitch; Unity plays
		/// audio in real time, and a pitch of 2 ends a 1 s clip after 0.5 s. With no clip, Play
		/// still makes this true, where Unity plays nothing.
		/// </summary>
		public bool isPlaying { get { return playing && (loop || clip == null || Time.time - playedAt < clip.length); } }
		public void Play() { PlayDelayed(0f); }
		public void PlayDelayed(float delay)
		{
			playing = true;
			playedAt = Time.time + delay;
			played.Add(clip);
		}
		public void PlayOneShot(AudioClip clip) { played.Add(clip); }
		public void Stop() { playing = false; }
	}

	public sealed class AudioListener : Behaviour
	{
	}

	public class Renderer : Component
	{
		Material ownMaterial;

		public bool enabled { get; set; } = true;
		public Material material { get { return ownMaterial ?? (ownMaterial = new Material()); } set { ownMaterial = value; } }
		public Material sharedMaterial { get { return material; } set { material = value; } }
		public Material[] sharedMaterials { get { return new[] { material }; } set { material = value.FirstOrDefault(); } }
	}

	public class MeshRenderer : Renderer { }

	public sealed class SpriteRenderer : Renderer
	{
		public Sprite sprite { get; set; }
		public Color color { get; set; } = Color.white;
	}

	public sealed class MeshFilter : Component
	{
		public Mesh mesh { get; set; } = new Mesh();
		public Mesh sharedMesh { get { return mesh; } set { mesh = value; } }
	}

	public class Collider : Component
	{
		public bool enabled { get; set; } = true;
		public bool isTrigger { get; set; }
		public Rigidbody attachedRigidbody
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent)
					if (t.GetComponent<Rigidbody>() != null)
						return t.GetComponent<Rigidbody>();
				return null;
			}
		}
		/// <summary>
		/// Only BoxCollider overrides this, so Physics.Raycast here hits boxes alone; Unity also
		/// tests the other collider shapes.
		/// </summary>
		internal virtual bool Raycast(Ray ray, float maxDistance, out RaycastHit hit) { hit = new RaycastHit(); return false; }
	}

	public sealed class BoxCollider : Collider
	{
		public Vector3 center { get; set; }
		public Vector3 size { get; set; } = Vector3.one;

		internal override bool Raycast(Ray ray, float maxDistance, out RaycastHit hit)
		{
			hit = new RaycastHit();
			Matrix4x4 toLocal = transform.worldToLocalMatrix;
			Vector3 o = toLocal.MultiplyPoint3x4(ray.origin), d = toLocal.MultiplyVector(ray.direction);
			float near = float.NegativeInfinity, far = float.PositiveInfinity;
			for (int i = 0; i < 3; i++)
			{
				float min = center[i] - size[i] / 2f, max = center[i] + size[i] / 2f;
				if (Math.Abs(d[i]) < 1e-9f)
				{
					if (o[i] < min || o[i] > max)
						return false;
					continue;
				}
				float t1 = (min - o[i]) / d[i], t2 = (max - o[i]) / d[i];
				near = Math.Max(near, Math.Min(t1, t2));
				far = Math.Min(far, Math.Max(t1, t2));
			}
			// As in Unity, a ray that starts inside a collider does not hit it.
			if (near > far || near < 0f)
				return false;
			Vector3 point = transform.localToWorldMatrix.MultiplyPoint3x4(o + d * near);
			float distance = Vector3.Distance(ray.origin, point);
			if (distance > maxDistance)
				return false;
			// The normal points back along the ray, not out of the struck face as Unity gives it:
			// a ray meeting a face at 45 degrees gets a normal 45 degrees off the face's.
			hit = new RaycastHit { collider = this, point = point, distance = distance, normal = -ray.direction };
			return true;
		}
	}

	public sealed class WheelCollider : Collider
	{
		public float brakeTorque { get; set; }
		public float motorTorque { get; set; }
		public float steerAngle { get; set; }
		/// <summary>
		/// No wheels are simulated: torque and steering only store values, and rpm, read-only in
		/// Unity and computed by its physics, stays at whatever is set.
		/// </summary>
		public float rpm { get; set; }
	}

	public sealed class Rigidbody : Component
	{
		public Vector3 centerOfMass { get; set; }
		public CollisionDetectionMode collisionDetectionMode { get; set; }
		public float drag { get; set; }
		public RigidbodyInterpolation interpolation { get; set; }
		public bool isKinematic { get; set; }
		public float mass { get; set; } = 1f;
		public Vector3 velocity { get; set; }
		/// <summary>The forces the scripts applied, in order.</summary>
		public readonly List<Vector3> forces = new List<Vector3>();

		/// <summary>
		/// Forces are only recorded: velocity never changes and there is no gravity, where Unity
		/// accelerates the body in its physics step.
		/// </summary>
		public void AddForce(Vector3 force) { forces.Add(force); }
		/// <summary>
		/// The position is dropped, so the force is recorded as if applied at the centre; Unity
		/// also turns the body by the force's lever arm.
		/// </summary>
		public void AddForceAtPosition(Vector3 force, Vector3 position) { forces.Add(force); }
	}

	public sealed class Camera : Behaviour
	{
		public bool orthographic { get; set; }
		public float orthographicSize { get; set; } = 5f;
		public float fieldOfView { get; set; } = 60f;
		public float nearClipPlane { get; set; } = 0.3f;
		public Rect rect { get; set; } = new Rect(0f, 0f, 1f, 1f);
		public Rect pixelRect { get { return new Rect(rect.x * Screen.width, rect.y * Screen.height, rect.width * Screen.width, rect.height * Screen.height); } }
		public float aspect { get { return pixelRect.width / pixelRect.height; } }

		public static Camera main { get { return allCameras.FirstOrDefault(c => c.tag == "MainCamera"); } }
		public static Camera[] allCameras { get { return FindObjectsOfType<Camera>().Where(c => c.enabled).ToArray(); } }

		// Half extents of the view at distance 1 (perspective) or in world units (orthographic).
		Vector2 HalfView
		{
			get
			{
				float h = orthographic ? orthographicSize : (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2f);
				return new Vector2(h * aspect, h);
			}
		}
		Vector2 Ndc(Vector3 screen)
		{
			Rect r = pixelRect;
			return new Vector2((screen.x - r.x) / r.width * 2f - 1f, (screen.y - r.y) / r.height * 2f - 1f);
		}
		public Ray ScreenPointToRay(Vector3 position)
		{
			Vector2 n = Ndc(position), h = HalfView;
			if (orthographic)
				return new Ray(transform.position + transform.rotation * new Vector3(n.x * h.x, n.y * h.y, nearClipPlane), transform.forward);
			Vector3 dir = transform.rotation * new Vector3(n.x * h.x, n.y * h.y, 1f);
			return new Ray(transform.position + dir * nearClipPlane, dir);
		}
		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			Vector2 n = Ndc(position), h = HalfView;
			float scale = orthographic ? 1f : position.z;
			return transform.position + transform.rotation * new Vector3(n.x * h.x * scale, n.y * h.y * scale, position.z);
		}
		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			Vector2 h = HalfView;
			float scale = orthographic ? 1f : local.z;
			Rect r = pixelRect;
			return new Vector3(r.x + (local.x / (h.x * scale) + 1f) / 2f * r.width, r.y + (local.y / (h.y * scale) + 1f) / 2f * r.height, local.z);
		}
	}

	public sealed class Light : Behaviour
	{
		public float intensity { get; set; } = 1f;
	}

	public sealed class AnimationState
	{
		public string name { get; internal set; }
		public float length { get; set; } = 1f;
		public float speed { get; set; } = 1f;
		public float time { get; set; }
	}

	public sealed class Animation : Behaviour
	{
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		/// <summary>Every clip name this animation was told to play, in order.</summary>
		public readonly List<string> played = new List<string>();

		public AnimationState this[string name]
		{
			// An unknown name gets a new state here, where Unity's indexer returns null for a clip
			// the component doesn't hold.
			get
			{
				if (!states.TryGetValue(name, out AnimationState s))
					states[name] = s = new AnimationState { name = name };
				return s;
			}
		}
		/// <summary>
		/// Play always answers true and nothing moves: no state's time advances. Unity answers
		/// false when no clip of that name exists.
		/// </summary>
		public bool Play(string animation)
		{
			played.Add(animation);
			return true;
		}
	}

	public sealed class TextMesh : Component
	{
		public string text { get; set; }
		public Color color { get; set; } = Color.white;
	}

	public sealed class GUITexture : Behaviour
	{
		public Texture texture { get; set; }
		public Rect pixelInset { get; set; }
	}

	public sealed class ParticleSystem : Component
	{
		public float emissionRate { get; set; } = 10f;
		public bool enableEmission { get; set; } = true;
	}

	public sealed class Animator : Behaviour
	{
		readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
		public void SetBool(string name, bool value) { bools[name] = value; }
	}

	public class YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal object waitingFor;
		internal int yieldedAt;
		internal bool done;
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class AsyncOperation : YieldInstruction
	{
	}

	// A web request. There is no network here: every request ends at once with an error, and its texture is the
	// small blank one that Unity gives for a failed download.
	public sealed class WWW
	{
		public WWW(string url)
		{
			this.url = url;
			Host.requestedUrls.Add(url);
		}
		public string url { get; private set; }
		// No request is made here, so every download ends with an error.
		public string error { get { return "Could not resolve host"; } }
		public Texture2D texture { get { return new Texture2D(8, 8) { name = "" }; } }
	}

	public sealed class PlayerPrefs
	{
		internal static readonly Dictionary<string, object> values = new Dictionary<string, object>();

		static T Get<T>(string key, T defaultValue) { return values.TryGetValue(key, out object v) && v is T t ? t : defaultValue; }
		public static int GetInt(string key) { return Get(key, 0); }
		public static int GetInt(string key, int defaultValue) { return Get(key, defaultValue); }
		public static float GetFloat(string key) { return Get(key, 0f); }
		public static string GetString(string key) { return Get(key, ""); }
		public static void SetInt(string key, int value) { values[key] = value; }
		public static void SetFloat(string key, float value) { values[key] = value; }
		public static void SetString(string key, string value) { values[key] = value; }
		public static bool HasKey(string key) { return values.ContainsKey(key); }
		public static void DeleteAll() { values.Clear(); }
		/// <summary>
		/// Save writes nothing: prefs live only in the in-memory dictionary until Host.Reset clears
		/// them, where Unity keeps them on disk between runs.
		/// </summary>
		public static void Save() { }
	}

	public sealed class Application
	{
		internal static string pendingLevel;
		static readonly Lazy<string[]> scenes = new Lazy<string[]>(ReadScenes);

		public static int loadedLevel { get; internal set; }
		public static string loadedLevelName { get; internal set; } = "";
		public static RuntimePlatform platform { get { return Host.platform; } }
		public static bool isEditor { get { return platform == RuntimePlatform.WindowsEditor || platform == RuntimePlatform.OSXEditor; } }
		public static NetworkReachability internetReachability { get { return Host.reachability; } }
		public static int targetFrameRate { get; set; } = -1;

		/// <summary>
		/// An index outside the build list throws IndexOutOfRangeException here; Unity logs an
		/// error and loads nothing.
		/// </summary>
		public static void LoadLevel(int index) { LoadLevel(scenes.Value[index]); }
		public static void LoadLevel(string name)
		{
			if (Array.IndexOf(scenes.Value, name) < 0)
			{
				Debug.LogError("Level '" + name + "' (-1) couldn't be loaded because it has not been added to the build settings.");
				return;
			}
			pendingLevel = name;
		}
		/// <summary>
		/// Nothing is opened; the URL is only recorded for Host.OpenedUrls, where Unity hands it to
		/// the system browser.
		/// </summary>
		public static void OpenURL(string url) { Host.openedUrls.Add(url); }

		internal static void DoLoad(string name)
		{
			pendingLevel = null;
			Engine.UnloadScene();
			loadedLevel = Array.IndexOf(scenes.Value, name);
			loadedLevelName = name;
			Time.levelLoadedAt = Time.time;
			Host.loadedScenes.Add(name);
			if (Host.scenes.TryGetValue(name, out Action fill))
				Host.Build(fill);
			Engine.ForEachBehaviour(b => b.running, b => Engine.Call(b, "OnLevelWasLoaded", loadedLevel));
		}

		// The build's scene list, as Unity keeps it in ProjectSettings/EditorBuildSettings.asset.
		static string[] ReadScenes()
		{
			string file = Path.Combine(AppContext.BaseDirectory, "ProjectSettings", "EditorBuildSettings.asset");
			// Every path line counts, including scenes marked enabled: 0, which Unity leaves out
			// of the build and its level indices; a missing settings file throws on first use.
			return File.ReadAllLines(file).Select(l => l.Trim()).Where(l => l.StartsWith("path:"))
				.Select(l => Path.GetFileNameWithoutExtension(l.Substring(5).Trim())).ToArray();
		}
	}

	public sealed class Screen
	{
		public static int width { get { return Host.screenWidth; } }
		public static int height { get { return Host.screenHeight; } }
		public static ScreenOrientation orientation { get; set; } = ScreenOrientation.LandscapeLeft;
	}

	public sealed class Time
	{
		internal static float levelLoadedAt;
		static float scale = 1f;

		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static float unscaledDeltaTime { get; internal set; }
		/// <summary>
		/// Advanced by Engine.Frame by each frame's given step, not by the wall clock as in Unity:
		/// 120 frames of Host.Step read as 2 seconds however long they took.
		/// </summary>
		public static float realtimeSinceStartup { get; internal set; }
		public static int frameCount { get; internal set; }
		public static float timeSinceLevelLoad { get { return time - levelLoadedAt; } }
		public static float timeScale { get { return scale; } set { scale = value; } }
	}

	public sealed class Input
	{
		internal static Vector3 mouse;
		internal static bool mouseHeld;
		internal static int mouseDownFrame = -1, mouseUpFrame = -1;
		internal static readonly Dictionary<KeyCode, int> keyDownFrame = new Dictionary<KeyCode, int>(), keyUpFrame = new Dictionary<KeyCode, int>();
		internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		internal static readonly Dictionary<string, int> buttonDownFrame = new Dictionary<string, int>(), buttonUpFrame = new Dictionary<string, int>();
		internal static Touch[] touches = new Touch[0];

		public static Vector3 mousePosition { get { return mouse; } }
		public static Vector3 acceleration { get; internal set; }
		public static int touchCount { get { return touches.Length; } }
		public static Touch GetTouch(int index) { return touches[index]; }
		/// <summary>
		/// Only button 0 is modelled; buttons 1 and 2 always read as up here, where Unity tracks
		/// them.
		/// </summary>
		public static bool GetMouseButton(int button) { return button == 0 && mouseHeld; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDownFrame == Time.frameCount; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && mouseUpFrame == Time.frameCount; }
		public static bool GetKeyDown(KeyCode key) { return keyDownFrame.TryGetValue(key, out int f) && f == Time.frameCount; }
		public static bool GetKeyUp(KeyCode key) { return keyUpFrame.TryGetValue(key, out int f) && f == Time.frameCount; }
		public static float GetAxis(string axisName) { return axes.TryGetValue(axisName, out float v) ? v : 0f; }
		public static bool GetButtonDown(string buttonName) { return buttonDownFrame.TryGetValue(buttonName, out int f) && f == Time.frameCount; }
		public static bool GetButtonUp(string buttonName) { return buttonUpFrame.TryGetValue(buttonName, out int f) && f == Time.frameCount; }
	}

	public sealed class Resources
	{
		/// <summary>A placeholder of the asked type: missing art is blank, a prefab is an empty object.</summary>
		public static Object Load(string path, Type systemTypeInstance)
		{
			// Unity returns null when no asset lies at the path; here any path gives a placeholder
			// of a supported type, and other types give null.
			string name = path.Substring(path.LastIndexOf('/') + 1);
			if (systemTypeInstance == typeof(Texture2D) || systemTypeInstance == typeof(Texture))
				return Blank(name);
			if (systemTypeInstance == typeof(AudioClip))
				return new AudioClip { name = name };
			if (systemTypeInstance == typeof(GUISkin))
				return new GUISkin { name = name };
			if (systemTypeInstance == typeof(Material))
				return new Material { name = name };
			if (systemTypeInstance == typeof(GameObject) || systemTypeInstance == typeof(Object))
				return Host.Prefab(new GameObject(name));
			return null;
		}
		// Untyped, Unity gives whatever asset lies at the path: skins under GUISkins/, prefabs elsewhere.
		public static Object Load(string path) { return Load(path, path.StartsWith("GUISkins/") ? typeof(GUISkin) : typeof(Object)); }
		public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }
		internal static Texture2D Blank(string name) { return new Texture2D(128, 128) { name = name }; }
	}

	public sealed class Physics
	{
		public static Vector3 gravity { get; set; } = new Vector3(0f, -9.81f, 0f);

		public static bool Raycast(Ray ray, out RaycastHit hitInfo) { return Raycast(ray, out hitInfo, float.PositiveInfinity); }
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance)
		{
			hitInfo = new RaycastHit();
			float best = float.PositiveInfinity;
			foreach (Collider c in Object.FindObjectsOfType<Collider>())
			{
				if (c.enabled && c.Raycast(ray, distance, out RaycastHit h) && h.distance < best)
				{
					best = h.distance;
					hitInfo = h;
				}
			}
			return hitInfo.collider != null;
		}
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance)
		{
			return Raycast(new Ray(origin, direction), out hitInfo, distance);
		}
	}

	public sealed class Debug
	{
		public static void Log(object message)
		{
			if (Host.echo)
				Console.WriteLine(message);
		}
		public static void LogError(object message)
		{
			Host.errors.Add(Convert.ToString(message));
			Log("Error: " + message);
		}
		public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
	}

	public sealed class Handheld
	{
		public static void Vibrate() { Host.vibrations++; }
	}

	public sealed class iPhoneUtils
	{
		public static void Vibrate() { Host.vibrations++; }
	}

	// Calls into Android Java plug-ins: recorded, as "class.method(args)", in Host.AndroidCalls.
	public class AndroidJavaObject
	{
		readonly string className;
		public AndroidJavaObject(string className, params object[] args) { this.className = className; }
		public void Call(string methodName, params object[] args)
		{
			Host.androidCalls.Add(className + "." + methodName + "(" + string.Join(", ", args) + ")");
		}
		/// <summary>
		/// No Java is reached on any platform: calls are only recorded, and CallStatic returns the
		/// type's default, or, when an AndroidJavaObject is asked for, a new recorder named
		/// class.method.
		/// </summary>
		public ReturnType CallStatic<ReturnType>(string methodName, params object[] args)
		{
			Host.androidCalls.Add(className + "." + methodName + "(" + string.Join(", ", args) + ")");
			return typeof(ReturnType) == typeof(AndroidJavaObject) ? (ReturnType)(object)new AndroidJavaObject(className + "." + methodName) : default(ReturnType);
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}

	public struct GUIDraw
	{
		public string kind;
		public Rect rect;
		public string text;
		public Texture texture;
		public int depth;
		public bool enabled;
	}

	public class GUI
	{
		static GUISkin currentSkin;

		public static GUISkin skin { get { return currentSkin ?? (currentSkin = new GUISkin { name = "default" }); } set { currentSkin = value; } }
		public static bool enabled { get; set; } = true;
		public static int depth { get; set; }
		public static Color color { get; set; } = Color.white;

		static void Record(string kind, Rect position, string text, Texture image)
		{
			Host.drawing.Add(new GUIDraw { kind = kind, rect = position, text = text, texture = image, depth = depth, enabled = enabled });
		}
		internal static int clickUsedFrame = -1;
		// A button answers true in the pass where a mouse release falls inside it (GUI space: y down from the top);
		// as in Unity, the first button that takes the click uses the event, so an overlapping button drawn later does not.
		static bool Released(Rect position)
		{
			// Only the release point is tested; Unity's button also needs the press to have begun
			// on it, so a drag that starts elsewhere and ends here clicks here but not in Unity.
			if (clickUsedFrame == Time.frameCount || !(enabled && Input.GetMouseButtonUp(0) && position.Contains(new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y))))
				return false;
			clickUsedFrame = Time.frameCount;
			return true;
		}
		public static bool Button(Rect position, string text)
		{
			Record("Button", position, text, null);
			return Released(position);
		}
		public static void Label(Rect position, string text) { Record("Label", position, text, null); }
		public static void DrawTexture(Rect position, Texture image) { Record("Texture", position, null, image); }
		public static void DrawTextureWithTexCoords(Rect position, Texture image, Rect texCoords) { DrawTexture(position, image); }
	}

	public class GUIUtility
	{
		public static void RotateAroundPivot(float angle, Vector2 pivotPoint)
		{
			// Nothing is rotated: the call is logged as a draw entry, where Unity changes
			// GUI.matrix for the draws that follow.
			Host.drawing.Add(new GUIDraw { kind = "Rotate " + angle, rect = new Rect(pivotPoint.x, pivotPoint.y, 0f, 0f), depth = GUI.depth });
		}
	}

	// The host's handle: the example and the tests step frames, give input and fill scenes through it, and read
	// here what the game asked of the host.
	public static class Host
	{
		internal static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		internal static readonly List<string> openedUrls = new List<string>(), requestedUrls = new List<string>(), loadedScenes = new List<string>();
		internal static readonly List<string> errors = new List<string>(), androidCalls = new List<string>();
		internal static List<GUIDraw> drawing = new List<GUIDraw>(), drawn = new List<GUIDraw>();
		internal static int screenWidth = 800, screenHeight = 480, vibrations;
		internal static RuntimePlatform platform = RuntimePlatform.WindowsEditor;
		internal static NetworkReachability reachability = NetworkReachability.NotReachable;
		internal static bool echo = true;

		public static IList<string> OpenedUrls { get { return openedUrls; } }
		public static IList<string> RequestedUrls { get { return requestedUrls; } }
		public static IList<string> LoadedScenes { get { return loadedScenes; } }
		public static IList<string> Errors { get { return errors; } }
		public static IList<string> AndroidCalls { get { return androidCalls; } }
		/// <summary>What the scripts' OnGUI drew in the last frame.</summary>
		public static IList<GUIDraw> Drawn { get { return drawn; } }
		public static int Vibrations { get { return vibrations; } }
		public static RuntimePlatform Platform { get { return platform; } set { platform = value; } }
		public static bool Echo { get { return echo; } set { echo = value; } }

		/// <summary>Ends every object, clears the saved prefs, time, input and records: a new run.</summary>
		public static void Reset()
		{
			foreach (GameObject g in Engine.LiveObjects().ToList())
				Engine.DestroyNow(g);
			Engine.objects.Clear();
			Engine.coroutines.Clear();
			Engine.destroyQueue.Clear();
			PlayerPrefs.values.Clear();
			scenes.Clear();
			foreach (IList list in new IList[] { openedUrls, requestedUrls, loadedScenes, errors, androidCalls, drawing, drawn })
				list.Clear();
			Input.keyDownFrame.Clear(); Input.keyUpFrame.Clear(); Input.axes.Clear();
			Input.buttonDownFrame.Clear(); Input.buttonUpFrame.Clear();
			Input.touches = new Touch[0];
			Input.mouseHeld = false;
			Input.mouseDownFrame = Input.mouseUpFrame = -1;
			Input.acceleration = Vector3.zero;
			Time.time = Time.deltaTime = Time.levelLoadedAt = Time.realtimeSinceStartup = 0f;
			Time.timeScale = 1f;
			Time.frameCount = 0;
			Application.pendingLevel = null;
			Application.loadedLevel = 0;
			Application.loadedLevelName = "";
			GUI.skin = null; GUI.enabled = true; GUI.depth = 0; GUI.color = Color.white; GUI.clickUsedFrame = -1;
			screenWidth = 800; screenHeight = 480; vibrations = 0;
			platform = RuntimePlatform.WindowsEditor;
			reachability = NetworkReachability.NotReachable;
		}

		/// <summary>Registers the code that fills a scene each time it loads.</summary>
		public static void Scene(string name, Action fill) { scenes[name] = fill; }
		/// <summary>Loads a scene now, by name or build index, as Application.LoadLevel does at the end of a frame.</summary>
		public static void Load(string name) { Application.LoadLevel(name); Application.DoLoad(Application.pendingLevel ?? name); }
		public static void Load(int index) { Application.LoadLevel(index); Application.DoLoad(Application.pendingLevel); }
		/// <summary>Runs code that creates scene objects; their scripts awake once it is done, as a loaded scene's do.</summary>
		public static void Build(Action build)
		{
			Engine.building++;
			try { build(); }
			finally { Engine.building--; }
			Engine.AwakePass();
		}
		/// <summary>Makes an object an asset (a prefab): out of the scene, found by nothing, its scripts not run.</summary>
		public static GameObject Prefab(GameObject asset)
		{
			foreach (Transform t in asset.GetComponentsInChildren<Transform>(true))
			{
				t.gameObject.isAsset = true;
				Engine.objects.Remove(t.gameObject);
			}
			return asset;
		}

		public static void Step() { Step(1, 1f / 60f); }
		public static void Step(int frames) { Step(frames, 1f / 60f); }
		public static void Step(int frames, float deltaTime)
		{
			for (int i = 0; i < frames; i++)
				Engine.Frame(deltaTime);
		}
		/// <summary>Runs frames of 1/60 s for the given number of seconds.</summary>
		public static void Run(float seconds)
		{
			int frames = (int)Math.Ceiling(seconds * 60f - 1e-3f);
			Step(frames, 1f / 60f);
		}

		public static void SetScreen(int width, int height) { screenWidth = width; screenHeight = height; }
		public static void MousePosition(float x, float y) { Input.mouse = new Vector3(x, y, 0f); }
		/// <summary>Presses the mouse at a screen point (pixels from the bottom left) in the next frame.</summary>
		public static void MouseDown(float x, float y)
		{
			MousePosition(x, y);
			Input.mouseHeld = true;
			Input.mouseDownFrame = Time.frameCount + 1;
		}
		public static void MouseUp(float x, float y)
		{
			MousePosition(x, y);
			Input.mouseHeld = false;
			Input.mouseUpFrame = Time.frameCount + 1;
		}
		/// <summary>Presses the mouse in one frame and releases it in the next.</summary>
		public static void Click(float x, float y)
		{
			MouseDown(x, y);
			Step();
			MouseUp(x, y);
			Step();
		}
		/// <summary>Clicks a point given in GUI space (y down from the top), as an IMGUI button is placed.</summary>
		public static void ClickGUI(Rect rect) { Click(rect.x + rect.width / 2f, screenHeight - (rect.y + rect.height / 2f)); }
		public static void KeyDown(KeyCode key)
		{
			Input.keyDownFrame[key] = Time.frameCount + 1;
		}
		public static void KeyUp(KeyCode key)
		{
			Input.keyUpFrame[key] = Time.frameCount + 1;
		}
		public static void PressKey(KeyCode key)
		{
			KeyDown(key);
			Step();
			KeyUp(key);
			Step();
		}
		public static void ButtonDown(string name) { Input.buttonDownFrame[name] = Time.frameCount + 1; }
		public static void ButtonUp(string name) { Input.buttonUpFrame[name] = Time.frameCount + 1; }
		public static void SetAxis(string name, float value) { Input.axes[name] = value; }
		public static void SetAcceleration(Vector3 value) { Input.acceleration = value; }
		public static void SetTouches(params Touch[] touches) { Input.touches = touches; }

		/// <summary>The host's physics: a trigger overlap begins ("Enter"), goes on ("Stay") or ends ("Exit").</summary>
		public static void Trigger(string phase, Collider a, Collider b)
		{
			Engine.SendPhysics(a, "OnTrigger" + phase, b);
			Engine.SendPhysics(b, "OnTrigger" + phase, a);
		}
		/// <summary>The host's physics: two colliders touch at a point ("Enter", "Stay" or "Exit").</summary>
		public static void Collide(string phase, Collider a, Collider b, Vector3 point)
		{
			Engine.SendPhysics(a, "OnCollision" + phase, new Collision { collider = b, contacts = new[] { new ContactPoint { point = point, thisCollider = a, otherCollider = b } } });
			Engine.SendPhysics(b, "OnCollision" + phase, new Collision { collider = a, contacts = new[] { new ContactPoint { point = point, thisCollider = b, otherCollider = a } } });
		}
		public static void Quit() { Engine.ForEachBehaviour(b => b.running, b => Engine.Call(b, "OnApplicationQuit")); }
	}

	// The engine's own bookkeeping: objects, lifecycle, messages, coroutines.
	internal static class Engine
	{
		internal class Invocation
		{
			internal string method;
			internal float due, repeat;
		}

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<KeyValuePair<Object, float>> destroyQueue = new List<KeyValuePair<Object, float>>();
		internal static int building;
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		static readonly Dictionary<string, Type> typesByName = new Dictionary<string, Type>();

		internal static void Register(GameObject g) { objects.Add(g); }
		internal static IEnumerable<GameObject> LiveObjects() { return objects.Where(g => !g.destroyed); }

		internal static Type TypeByName(string name)
		{
			if (!typesByName.TryGetValue(name, out Type t))
			{
				t = AppDomain.CurrentDomain.GetAssemblies().SelectMany(a => { try { return a.GetTypes(); } catch (ReflectionTypeLoadException e) { return e.Types.Where(x => x != null).ToArray(); } })
					.FirstOrDefault(x => typeof(Component).IsAssignableFrom(x) && string.Equals(x.Name, name, StringComparison.OrdinalIgnoreCase));
				typesByName[name] = t;
			}
			return t;
		}

		// Unity finds a message by name on the script's class or any base class, public or not.
		internal static MethodInfo FindMethod(Type type, string name)
		{
			string key = type.FullName + "." + name;
			if (!methods.TryGetValue(key, out MethodInfo found))
			{
				for (Type t = type; t != null && found == null && t != typeof(MonoBehaviour); t = t.BaseType)
					found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.Where(m => m.Name == name && m.GetParameters().Length <= 1).OrderBy(m => m.GetParameters().Length).FirstOrDefault();
				methods[key] = found;
			}
			return found;
		}

		// Calls a message on one script; an exception is logged and the frame goes on.
		internal static bool Call(Behaviour b, string name, params object[] args)
		{
			MethodInfo m = b is MonoBehaviour ? FindMethod(b.GetType(), name) : null;
			if (m == null)
				return false;
			int count = m.GetParameters().Length;
			try
			{
				object result = m.Invoke(b, count == 0 ? null : new[] { args.Length > 0 ? args[0] : null });
				if (result is IEnumerator routine)
					StartCoroutine((MonoBehaviour)b, routine);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogError(e.InnerException);
			}
			catch (ArgumentException e)
			{
				Debug.LogError("Failed to call function " + name + " of class " + b.GetType().Name + ": " + e.Message);
			}
			return true;
		}

		internal static void Send(GameObject g, string name, object value, bool hasValue, SendMessageOptions options)
		{
			bool received = false;
			// Scripts on an inactive object receive the message here too, where Unity sends no
			// message to an object that is not active.
			foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().Where(c => !c.destroyed).ToList())
				received |= hasValue ? Call(b, name, value) : Call(b, name);
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + name + " has no receiver!");
		}

		internal static void SendPhysics(Collider c, string message, object arg)
		{
			HashSet<GameObject> receivers = new HashSet<GameObject> { c.gameObject };
			Rigidbody body = c.attachedRigidbody;
			if (body != null)
				receivers.Add(body.gameObject);
			// Only running scripts receive physics messages here; Unity also sends trigger and
			// collision messages to disabled scripts, so one can enable itself in response.
			foreach (GameObject g in receivers)
				foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().Where(x => x.running).ToList())
					Call(b, message, arg);
		}

		internal static void ForEachBehaviour(Func<Behaviour, bool> filter, Action<Behaviour> action)
		{
			foreach (Behaviour b in LiveObjects().ToList().SelectMany(g => g.components.OfType<Behaviour>()).ToList())
				if (!b.destroyed && !b.gameObject.destroyed && filter(b))
					action(b);
		}

		internal static List<Behaviour> RunningBehaviours(GameObject root)
		{
			return root.GetComponentsInChildren<Behaviour>(true).Where(b => b.running).ToList();
		}

		// Awake, then OnEnable, for every script whose object is now active in the hierarchy.
		internal static void AwakePass()
		{
			if (building > 0)
				return;
			ForEachBehaviour(b => b.gameObject.activeInHierarchy && !b.gameObject.isAsset, b =>
			{
				if (!b.awoken)
				{
					b.awoken = true;
					Call(b, "Awake");
				}
				if (b.enabled && !b.running && !b.destroyed && b.gameObject.activeInHierarchy)
				{
					b.running = true;
					Call(b, "OnEnable");
				}
			});
		}

		internal static void Disable(Behaviour b)
		{
			if (!b.running)
				return;
			b.running = false;
			if (!b.gameObject.activeInHierarchy && b is MonoBehaviour m)
				coroutines.RemoveAll(c => c.owner == m);
			Call(b, "OnDisable");
		}

		internal static void Frame(float dt)
		{
			if (Application.pendingLevel != null)
				Application.DoLoad(Application.pendingLevel);
			Time.frameCount++;
			Time.unscaledDeltaTime = dt;
			Time.realtimeSinceStartup += dt;
			// Every frame calls FixedUpdate once with this same deltaTime, where Unity runs it on
			// its own fixed step, zero or more times per frame, and not at all while timeScale is
			// 0.
			Time.deltaTime = dt * Time.timeScale;
			Time.time += Time.deltaTime;

			ForEachBehaviour(b => b.running && !b.started, b =>
			{
				b.started = true;
				Call(b, "Start");
			});
			// A behaviour enabled or added after the Start pass waits for the next frame's Start.
			ForEachBehaviour(b => b.running && b.started, b => Call(b, "FixedUpdate"));
			ForEachBehaviour(b => b.running && b.started, b => Call(b, "Update"));
			RunInvokes();
			RunCoroutines();
			ForEachBehaviour(b => b.running && b.started, b => Call(b, "LateUpdate"));
			Host.drawing = new List<GUIDraw>();
			// OnGUI runs once per frame here, where Unity calls it at least twice (layout and
			// repaint) and again for each input event.
			ForEachBehaviour(b => b.running && b.started, b => Call(b, "OnGUI"));
			Host.drawn = Host.drawing;

			foreach (KeyValuePair<Object, float> d in destroyQueue.Where(d => d.Value <= Time.time).ToList())
			{
				destroyQueue.Remove(d);
				DestroyNow(d.Key);
			}
			if (Application.pendingLevel != null)
				Application.DoLoad(Application.pendingLevel);
		}

		static void RunInvokes()
		{
			ForEachBehaviour(b => b is MonoBehaviour m && m.invokes.Count > 0 && b.gameObject.activeInHierarchy, b =>
			{
				MonoBehaviour m = (MonoBehaviour)b;
				foreach (Invocation i in m.invokes.Where(i => i.due <= Time.time + 1e-4f).ToList())
				{
					if (i.repeat >= 0f)
						i.due += Math.Max(i.repeat, 1e-4f);
					else
						m.invokes.Remove(i);
					Call(m, i.method);
				}
			});
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine c = new Coroutine { owner = owner };
			c.stack.Push(routine);
			coroutines.Add(c);
			Advance(c);
			return c;
		}

		static void RunCoroutines()
		{
			foreach (Coroutine c in coroutines.ToList())
				if (coroutines.Contains(c) && Ready(c))
					Advance(c);
		}

		static bool Ready(Coroutine c)
		{
			if (c.yieldedAt == Time.frameCount)
				return false;
			switch (c.waitingFor)
			{
				case float until: return Time.time >= until - 1e-4f;
				case Coroutine inner: return inner.done;
				default: return true;
			}
		}

		// Runs a coroutine to its next yield; a yielded IEnumerator runs nested, a Coroutine is waited for.
		static void Advance(Coroutine c)
		{
			while (c.stack.Count > 0)
			{
				if (c.owner.destroyed || c.owner.gameObject.destroyed)
				{
					coroutines.Remove(c);
					return;
				}
				IEnumerator top = c.stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception e)
				{
					Debug.LogError(e);
					more = false;
				}
				if (!more)
				{
					c.stack.Pop();
					continue;
				}
				object y = top.Current;
				if (y is IEnumerator nested)
				{
					c.stack.Push(nested);
					continue;
				}
				c.waitingFor = y is WaitForSeconds w ? (object)(Time.time + w.seconds) : y;
				c.yieldedAt = Time.frameCount;
				return;
			}
			c.done = true;
			coroutines.Remove(c);
		}

		internal static void Destroy(Object obj, float t)
		{
			if (!ReferenceEquals(obj, null))
				destroyQueue.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
		}

		internal static void DestroyNow(Object obj)
		{
			if (ReferenceEquals(obj, null) || obj.destroyed)
				return;
			if (obj is GameObject g)
			{
				foreach (Transform child in g.transform)
					DestroyNow(child.gameObject);
				foreach (Behaviour b in g.components.OfType<Behaviour>())
					Disable(b);
				foreach (Behaviour b in g.components.OfType<Behaviour>().Where(b => b.awoken))
					Call(b, "OnDestroy");
				g.transform.parent?.children.Remove(g.transform);
				foreach (Component c in g.components)
					c.destroyed = true;
				coroutines.RemoveAll(c => c.owner.gameObject == g);
				objects.Remove(g);
			}
			else if (obj is Component c && !(c is Transform))
			{
				if (c is Behaviour b)
				{
					Disable(b);
					if (b.awoken)
						Call(b, "OnDestroy");
				}
				c.gameObject.components.Remove(c);
				coroutines.RemoveAll(r => r.owner == c);
			}
			// A Transform passed alone reaches here and is only marked destroyed while its object
			// lives on; Unity refuses to destroy a Transform and logs an error.
			obj.destroyed = true;
		}

		internal static void UnloadScene()
		{
			foreach (GameObject g in LiveObjects().Where(g => g.transform.parent == null && !g.keptOnLoad).ToList())
				DestroyNow(g);
			destroyQueue.RemoveAll(d => d.Key.destroyed);
		}

		// A copy of an object with its children and components; references inside the copied hierarchy point at
		// the copies, as Unity's Instantiate does. Scripts keep their public fields; engine components keep all.
		internal static Object Instantiate(Object original, Vector3? position, Quaternion? rotation)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			building++;
			GameObject copy;
			try
			{
				copy = CopyTree(source, null, map);
				foreach (KeyValuePair<Object, Object> pair in map.ToList())
					if (pair.Key is Component from && !(from is Transform))
						CopyFields(from, (Component)pair.Value, map);
			}
			finally { building--; }
			copy.name = source.name + "(Clone)";
			copy.transform.position = position ?? source.transform.position;
			copy.transform.rotation = rotation ?? source.transform.rotation;
			AwakePass();
			return original is GameObject ? copy : map[original];
		}

		static GameObject CopyTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject(source.name) { tag = source.tag, layer = source.layer };
			copy.SetActive(source.activeSelf);
			map[source] = copy;
			map[source.transform] = copy.transform;
			copy.transform.SetParent(parent, false);
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localRotation = source.transform.localRotation;
			copy.transform.localScale = source.transform.localScale;
			foreach (Component c in source.components.Where(c => !(c is Transform)))
			{
				Component n = copy.AddComponent(c.GetType());
				map[c] = n;
			}
			foreach (Transform child in source.transform)
				CopyTree(child.gameObject, copy.transform, map);
			return copy;
		}

		static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
		{
			for (Type t = from.GetType(); t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				bool engine = t.Assembly == typeof(Object).Assembly;
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					// Unlike Unity, a private script field marked [SerializeField] is not copied,
					// and a public List or other non-Object reference is shared with the original
					// rather than copied.
					if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute)) || (!engine && !f.IsPublic))
						continue;
					object v = f.GetValue(from);
					if (v is Object o && map.TryGetValue(o, out Object mapped))
						v = mapped;
					else if (v is Array a && typeof(Object).IsAssignableFrom(a.GetType().GetElementType()))
					{
						Array b = (Array)a.Clone();
						for (int i = 0; i < b.Length; i++)
							if (b.GetValue(i) is Object e && map.TryGetValue(e, out Object m))
								b.SetValue(m, i);
						v = b;
					}
					f.SetValue(to, v);
				}
			}
		}
	}
}

// Math value types, with real results.

namespace UnityEngine
{
	public struct Vector3
	{
		public const float kEpsilon = 1E-05f;

		public float x;
		public float y;
		public float z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero { get { return new Vector3(0f, 0f, 0f); } }
		public static Vector3 one { get { return new Vector3(1f, 1f, 1f); } }
		public static Vector3 up { get { return new Vector3(0f, 1f, 0f); } }
		public static Vector3 forward { get { return new Vector3(0f, 0f, 1f); } }
		public static Vector3 right { get { return new Vector3(1f, 0f, 0f); } }

		public float this[int index]
		{
			get
			{
				switch (index)
				{
					case 0: return x;
					case 1: return y;
					case 2: return z;
					default: throw new IndexOutOfRangeException("Invalid Vector3 index!");
				}
			}
			set
			{
				switch (index)
				{
					case 0: x = value; break;
					case 1: y = value; break;
					case 2: z = value; break;
					default: throw new IndexOutOfRangeException("Invalid Vector3 index!");
				}
			}
		}

		public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }
		public float sqrMagnitude { get { return x * x + y * y + z * z; } }

		public Vector3 normalized
		{
			get
			{
				Vector3 v = this;
				v.Normalize();
				return v;
			}
		}

		public void Normalize()
		{
			float m = magnitude;
			if (m > kEpsilon)
			{
				this = this / m;
			}
			else
			{
				this = zero;
			}
		}

		public static float Dot(Vector3 lhs, Vector3 rhs)
		{
			return lhs.x * rhs.x + lhs.y * rhs.y + lhs.z * rhs.z;
		}

		public static Vector3 Cross(Vector3 lhs, Vector3 rhs)
		{
			return new Vector3(lhs.y * rhs.z - lhs.z * rhs.y, lhs.z * rhs.x - lhs.x * rhs.z, lhs.x * rhs.y - lhs.y * rhs.x);
		}

		public static float Distance(Vector3 a, Vector3 b)
		{
			return (a - b).magnitude;
		}

		public static Vector3 Lerp(Vector3 from, Vector3 to, float t)
		{
			t = Mathf.Clamp01(t);
			return new Vector3(from.x + (to.x - from.x) * t, from.y + (to.y - from.y) * t, from.z + (to.z - from.z) * t);
		}

		public static float Angle(Vector3 from, Vector3 to)
		{
			float d = Mathf.Clamp(Dot(from.normalized, to.normalized), -1f, 1f);
			return (float)Math.Acos(d) * Mathf.Rad2Deg;
		}

		public static Vector3 operator +(Vector3 a, Vector3 b)
		{
			return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator -(Vector3 a, Vector3 b)
		{
			return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		}

		public static Vector3 operator -(Vector3 a)
		{
			return new Vector3(-a.x, -a.y, -a.z);
		}

		public static Vector3 operator *(Vector3 a, float d)
		{
			return new Vector3(a.x * d, a.y * d, a.z * d);
		}

		public static Vector3 operator /(Vector3 a, float d)
		{
			return new Vector3(a.x / d, a.y / d, a.z / d);
		}
	}

	public struct Vector2
	{
		public float x;
		public float y;

		public Vector2(float x, float y)
		{
			this.x = x;
			this.y = y;
		}

		public float magnitude { get { return (float)Math.Sqrt(x * x + y * y); } }

		public static implicit operator Vector2(Vector3 v)
		{
			return new Vector2(v.x, v.y);
		}

		public static implicit operator Vector3(Vector2 v)
		{
			return new Vector3(v.x, v.y, 0f);
		}
	}

	public struct Quaternion
	{
		public float x;
		public float y;
		public float z;
		public float w;

		public Quaternion(float x, float y, float z, float w)
		{
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}

		public static Quaternion identity { get { return new Quaternion(0f, 0f, 0f, 1f); } }

		public Vector3 eulerAngles
		{
			get
			{
				// Unity's order: z, then x, then y (R = Ry * Rx * Rz); read the angles back from the matrix.
				double m02 = 2.0 * ((double)x * z + (double)w * y);
				double m22 = 1.0 - 2.0 * ((double)x * x + (double)y * y);
				double m12 = 2.0 * ((double)y * z - (double)w * x);
				double m10 = 2.0 * ((double)x * y + (double)w * z);
				double m11 = 1.0 - 2.0 * ((double)x * x + (double)z * z);
				double cx = Math.Sqrt(m10 * m10 + m11 * m11);
				double ex = Math.Atan2(-m12, cx);
				double ey;
				double ez;
				if (cx > 1e-6)
				{
					ey = Math.Atan2(m02, m22);
					ez = Math.Atan2(m10, m11);
				}
				else
				{
					double m00 = 1.0 - 2.0 * ((double)y * y + (double)z * z);
					double m20 = 2.0 * ((double)x * z - (double)w * y);
					ey = Math.Atan2(-m20, m00);
					ez = 0.0;
				}
				return new Vector3(WrapDegrees(ex), WrapDegrees(ey), WrapDegrees(ez));
			}
			set
			{
				this = Euler(value);
			}
		}

		private static float WrapDegrees(double radians)
		{
			double d = radians * (180.0 / Math.PI) % 360.0;
			if (d < 0.0)
			{
				d += 360.0;
			}
			else if (d == 0.0)
			{
				d = 0.0;
			}
			float f = (float)d;
			return f >= 360f ? 0f : f;
		}

		public static Quaternion Euler(float x, float y, float z)
		{
			double hx = x * (Math.PI / 360.0);
			double hy = y * (Math.PI / 360.0);
			double hz = z * (Math.PI / 360.0);
			Quaternion qx = new Quaternion((float)Math.Sin(hx), 0f, 0f, (float)Math.Cos(hx));
			Quaternion qy = new Quaternion(0f, (float)Math.Sin(hy), 0f, (float)Math.Cos(hy));
			Quaternion qz = new Quaternion(0f, 0f, (float)Math.Sin(hz), (float)Math.Cos(hz));
			return qy * qx * qz;
		}

		public static Quaternion Euler(Vector3 euler)
		{
			return Euler(euler.x, euler.y, euler.z);
		}

		public static Quaternion AngleAxis(float angle, Vector3 axis)
		{
			Vector3 n = axis.normalized;
			if (n.sqrMagnitude == 0f)
			{
				return identity;
			}
			double h = angle * (Math.PI / 360.0);
			float s = (float)Math.Sin(h);
			return new Quaternion(n.x * s, n.y * s, n.z * s, (float)Math.Cos(h));
		}

		public static Quaternion Inverse(Quaternion rotation)
		{
			float n = Dot(rotation, rotation);
			if (n == 0f)
			{
				return rotation;
			}
			return new Quaternion(-rotation.x / n, -rotation.y / n, -rotation.z / n, rotation.w / n);
		}

		public static Quaternion LookRotation(Vector3 forward)
		{
			return LookRotation(forward, Vector3.up);
		}

		public static Quaternion LookRotation(Vector3 forward, Vector3 upwards)
		{
			Vector3 f = forward.normalized;
			if (f.sqrMagnitude == 0f)
			{
				return identity;
			}
			Vector3 r = Vector3.Cross(upwards, f);
			if (r.sqrMagnitude < 1e-12f)
			{
				// Up is parallel to forward: use the shortest rotation from +z to forward.
				Vector3 axis = Vector3.Cross(Vector3.forward, f);
				if (axis.sqrMagnitude < 1e-12f)
				{
					return f.z > 0f ? identity : AngleAxis(180f, Vector3.up);
				}
				return AngleAxis(Vector3.Angle(Vector3.forward, f), axis);
			}
			r.Normalize();
			Vector3 u = Vector3.Cross(f, r);
			return FromBasis(r, u, f);
		}

		private static Quaternion FromBasis(Vector3 c0, Vector3 c1, Vector3 c2)
		{
			double m00 = c0.x, m10 = c0.y, m20 = c0.z;
			double m01 = c1.x, m11 = c1.y, m21 = c1.z;
			double m02 = c2.x, m12 = c2.y, m22 = c2.z;
			double trace = m00 + m11 + m22;
			double qx, qy, qz, qw;
			if (trace > 0.0)
			{
				double s = Math.Sqrt(trace + 1.0) * 2.0;
				qw = 0.25 * s;
				qx = (m21 - m12) / s;
				qy = (m02 - m20) / s;
				qz = (m10 - m01) / s;
			}
			else if (m00 > m11 && m00 > m22)
			{
				double s = Math.Sqrt(1.0 + m00 - m11 - m22) * 2.0;
				qw = (m21 - m12) / s;
				qx = 0.25 * s;
				qy = (m01 + m10) / s;
				qz = (m02 + m20) / s;
			}
			else if (m11 > m22)
			{
				double s = Math.Sqrt(1.0 + m11 - m00 - m22) * 2.0;
				qw = (m02 - m20) / s;
				qx = (m01 + m10) / s;
				qy = 0.25 * s;
				qz = (m12 + m21) / s;
			}
			else
			{
				double s = Math.Sqrt(1.0 + m22 - m00 - m11) * 2.0;
				qw = (m10 - m01) / s;
				qx = (m02 + m20) / s;
				qy = (m12 + m21) / s;
				qz = 0.25 * s;
			}
			return Normalized(new Quaternion((float)qx, (float)qy, (float)qz, (float)qw));
		}

		private static Quaternion Normalized(Quaternion q)
		{
			float n = (float)Math.Sqrt(Dot(q, q));
			if (n < 1e-12f)
			{
				return identity;
			}
			return new Quaternion(q.x / n, q.y / n, q.z / n, q.w / n);
		}

		public static Quaternion Slerp(Quaternion from, Quaternion to, float t)
		{
			t = Mathf.Clamp01(t);
			float d = Dot(from, to);
			if (d < 0f)
			{
				d = -d;
				to = new Quaternion(-to.x, -to.y, -to.z, -to.w);
			}
			float wa;
			float wb;
			if (d > 0.9995f)
			{
				wa = 1f - t;
				wb = t;
			}
			else
			{
				double theta = Math.Acos(d);
				double s = Math.Sin(theta);
				wa = (float)(Math.Sin((1.0 - t) * theta) / s);
				wb = (float)(Math.Sin(t * theta) / s);
			}
			return Normalized(new Quaternion(wa * from.x + wb * to.x, wa * from.y + wb * to.y, wa * from.z + wb * to.z, wa * from.w + wb * to.w));
		}

		public static float Dot(Quaternion a, Quaternion b)
		{
			return a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w;
		}

		public static Quaternion operator *(Quaternion lhs, Quaternion rhs)
		{
			return new Quaternion(
				lhs.w * rhs.x + lhs.x * rhs.w + lhs.y * rhs.z - lhs.z * rhs.y,
				lhs.w * rhs.y + lhs.y * rhs.w + lhs.z * rhs.x - lhs.x * rhs.z,
				lhs.w * rhs.z + lhs.z * rhs.w + lhs.x * rhs.y - lhs.y * rhs.x,
				lhs.w * rhs.w - lhs.x * rhs.x - lhs.y * rhs.y - lhs.z * rhs.z);
		}

		public static Vector3 operator *(Quaternion rotation, Vector3 point)
		{
			float x2 = rotation.x * 2f, y2 = rotation.y * 2f, z2 = rotation.z * 2f;
			float xx = rotation.x * x2, yy = rotation.y * y2, zz = rotation.z * z2;
			float xy = rotation.x * y2, xz = rotation.x * z2, yz = rotation.y * z2;
			float wx = rotation.w * x2, wy = rotation.w * y2, wz = rotation.w * z2;
			return new Vector3(
				(1f - (yy + zz)) * point.x + (xy - wz) * point.y + (xz + wy) * point.z,
				(xy + wz) * point.x + (1f - (xx + zz)) * point.y + (yz - wx) * point.z,
				(xz - wy) * point.x + (yz + wx) * point.y + (1f - (xx + yy)) * point.z);
		}
	}

	public struct Matrix4x4
	{
		public float m00;
		public float m10;
		public float m20;
		public float m30;
		public float m01;
		public float m11;
		public float m21;
		public float m31;
		public float m02;
		public float m12;
		public float m22;
		public float m32;
		public float m03;
		public float m13;
		public float m23;
		public float m33;

		public float this[int row, int column]
		{
			get { return this[row + column * 4]; }
			set { this[row + column * 4] = value; }
		}

		public float this[int index]
		{
			get
			{
				switch (index)
				{
					case 0: return m00;
					case 1: return m10;
					case 2: return m20;
					case 3: return m30;
					case 4: return m01;
					case 5: return m11;
					case 6: return m21;
					case 7: return m31;
					case 8: return m02;
					case 9: return m12;
					case 10: return m22;
					case 11: return m32;
					case 12: return m03;
					case 13: return m13;
					case 14: return m23;
					case 15: return m33;
					default: throw new IndexOutOfRangeException("Invalid matrix index!");
				}
			}
			set
			{
				switch (index)
				{
					case 0: m00 = value; break;
					case 1: m10 = value; break;
					case 2: m20 = value; break;
					case 3: m30 = value; break;
					case 4: m01 = value; break;
					case 5: m11 = value; break;
					case 6: m21 = value; break;
					case 7: m31 = value; break;
					case 8: m02 = value; break;
					case 9: m12 = value; break;
					case 10: m22 = value; break;
					case 11: m32 = value; break;
					case 12: m03 = value; break;
					case 13: m13 = value; break;
					case 14: m23 = value; break;
					case 15: m33 = value; break;
					default: throw new IndexOutOfRangeException("Invalid matrix index!");
				}
			}
		}

		public static Matrix4x4 TRS(Vector3 pos, Quaternion q, Vector3 s)
		{
			Vector3 c0 = q * new Vector3(s.x, 0f, 0f);
			Vector3 c1 = q * new Vector3(0f, s.y, 0f);
			Vector3 c2 = q * new Vector3(0f, 0f, s.z);
			Matrix4x4 m = new Matrix4x4();
			m.m00 = c0.x;
			m.m10 = c0.y;
			m.m20 = c0.z;
			m.m01 = c1.x;
			m.m11 = c1.y;
			m.m21 = c1.z;
			m.m02 = c2.x;
			m.m12 = c2.y;
			m.m22 = c2.z;
			m.m03 = pos.x;
			m.m13 = pos.y;
			m.m23 = pos.z;
			m.m33 = 1f;
			return m;
		}

		public Matrix4x4 inverse
		{
			get
			{
				double[] a = new double[16];
				for (int i = 0; i < 16; i++)
				{
					a[i] = this[i / 4, i % 4];
				}
				double[] inv = new double[16];
				inv[0] = a[5] * a[10] * a[15] - a[5] * a[11] * a[14] - a[9] * a[6] * a[15] + a[9] * a[7] * a[14] + a[13] * a[6] * a[11] - a[13] * a[7] * a[10];
				inv[4] = -a[4] * a[10] * a[15] + a[4] * a[11] * a[14] + a[8] * a[6] * a[15] - a[8] * a[7] * a[14] - a[12] * a[6] * a[11] + a[12] * a[7] * a[10];
				inv[8] = a[4] * a[9] * a[15] - a[4] * a[11] * a[13] - a[8] * a[5] * a[15] + a[8] * a[7] * a[13] + a[12] * a[5] * a[11] - a[12] * a[7] * a[9];
				inv[12] = -a[4] * a[9] * a[14] + a[4] * a[10] * a[13] + a[8] * a[5] * a[14] - a[8] * a[6] * a[13] - a[12] * a[5] * a[10] + a[12] * a[6] * a[9];
				inv[1] = -a[1] * a[10] * a[15] + a[1] * a[11] * a[14] + a[9] * a[2] * a[15] - a[9] * a[3] * a[14] - a[13] * a[2] * a[11] + a[13] * a[3] * a[10];
				inv[5] = a[0] * a[10] * a[15] - a[0] * a[11] * a[14] - a[8] * a[2] * a[15] + a[8] * a[3] * a[14] + a[12] * a[2] * a[11] - a[12] * a[3] * a[10];
				inv[9] = -a[0] * a[9] * a[15] + a[0] * a[11] * a[13] + a[8] * a[1] * a[15] - a[8] * a[3] * a[13] - a[12] * a[1] * a[11] + a[12] * a[3] * a[9];
				inv[13] = a[0] * a[9] * a[14] - a[0] * a[10] * a[13] - a[8] * a[1] * a[14] + a[8] * a[2] * a[13] + a[12] * a[1] * a[10] - a[12] * a[2] * a[9];
				inv[2] = a[1] * a[6] * a[15] - a[1] * a[7] * a[14] - a[5] * a[2] * a[15] + a[5] * a[3] * a[14] + a[13] * a[2] * a[7] - a[13] * a[3] * a[6];
				inv[6] = -a[0] * a[6] * a[15] + a[0] * a[7] * a[14] + a[4] * a[2] * a[15] - a[4] * a[3] * a[14] - a[12] * a[2] * a[7] + a[12] * a[3] * a[6];
				inv[10] = a[0] * a[5] * a[15] - a[0] * a[7] * a[13] - a[4] * a[1] * a[15] + a[4] * a[3] * a[13] + a[12] * a[1] * a[7] - a[12] * a[3] * a[5];
				inv[14] = -a[0] * a[5] * a[14] + a[0] * a[6] * a[13] + a[4] * a[1] * a[14] - a[4] * a[2] * a[13] - a[12] * a[1] * a[6] + a[12] * a[2] * a[5];
				inv[3] = -a[1] * a[6] * a[11] + a[1] * a[7] * a[10] + a[5] * a[2] * a[11] - a[5] * a[3] * a[10] - a[9] * a[2] * a[7] + a[9] * a[3] * a[6];
				inv[7] = a[0] * a[6] * a[11] - a[0] * a[7] * a[10] - a[4] * a[2] * a[11] + a[4] * a[3] * a[10] + a[8] * a[2] * a[7] - a[8] * a[3] * a[6];
				inv[11] = -a[0] * a[5] * a[11] + a[0] * a[7] * a[9] + a[4] * a[1] * a[11] - a[4] * a[3] * a[9] - a[8] * a[1] * a[7] + a[8] * a[3] * a[5];
				inv[15] = a[0] * a[5] * a[10] - a[0] * a[6] * a[9] - a[4] * a[1] * a[10] + a[4] * a[2] * a[9] + a[8] * a[1] * a[6] - a[8] * a[2] * a[5];
				double det = a[0] * inv[0] + a[1] * inv[4] + a[2] * inv[8] + a[3] * inv[12];
				Matrix4x4 r = new Matrix4x4();
				if (det == 0.0)
				{
					return r;
				}
				for (int i = 0; i < 16; i++)
				{
					r[i / 4, i % 4] = (float)(inv[i] / det);
				}
				return r;
			}
		}

		public static Matrix4x4 operator *(Matrix4x4 lhs, Matrix4x4 rhs)
		{
			Matrix4x4 r = new Matrix4x4();
			for (int row = 0; row < 4; row++)
			{
				for (int col = 0; col < 4; col++)
				{
					r[row, col] = lhs[row, 0] * rhs[0, col] + lhs[row, 1] * rhs[1, col] + lhs[row, 2] * rhs[2, col] + lhs[row, 3] * rhs[3, col];
				}
			}
			return r;
		}

		public Vector3 MultiplyPoint3x4(Vector3 v)
		{
			return new Vector3(
				m00 * v.x + m01 * v.y + m02 * v.z + m03,
				m10 * v.x + m11 * v.y + m12 * v.z + m13,
				m20 * v.x + m21 * v.y + m22 * v.z + m23);
		}

		public Vector3 MultiplyVector(Vector3 v)
		{
			return new Vector3(
				m00 * v.x + m01 * v.y + m02 * v.z,
				m10 * v.x + m11 * v.y + m12 * v.z,
				m20 * v.x + m21 * v.y + m22 * v.z);
		}
	}

	public struct Ray
	{
		private Vector3 m_Origin;
		private Vector3 m_Direction;

		public Ray(Vector3 origin, Vector3 direction)
		{
			m_Origin = origin;
			m_Direction = direction.normalized;
		}

		public Vector3 origin
		{
			get { return m_Origin; }
			set { m_Origin = value; }
		}

		public Vector3 direction
		{
			get { return m_Direction; }
			set { m_Direction = value.normalized; }
		}
	}

	public struct Rect
	{
		private float m_XMin;
		private float m_YMin;
		private float m_Width;
		private float m_Height;

		public Rect(float left, float top, float width, float height)
		{
			m_XMin = left;
			m_YMin = top;
			m_Width = width;
			m_Height = height;
		}

		public float x
		{
			get { return m_XMin; }
			set { m_XMin = value; }
		}

		public float y
		{
			get { return m_YMin; }
			set { m_YMin = value; }
		}

		public float width
		{
			get { return m_Width; }
			set { m_Width = value; }
		}

		public float height
		{
			get { return m_Height; }
			set { m_Height = value; }
		}

		public float xMin
		{
			get { return m_XMin; }
			set
			{
				float oldXMax = xMax;
				m_XMin = value;
				m_Width = oldXMax - m_XMin;
			}
		}

		public float yMin
		{
			get { return m_YMin; }
			set
			{
				float oldYMax = yMax;
				m_YMin = value;
				m_Height = oldYMax - m_YMin;
			}
		}

		public float xMax
		{
			get { return m_XMin + m_Width; }
			set { m_Width = value - m_XMin; }
		}

		public float yMax
		{
			get { return m_YMin + m_Height; }
			set { m_Height = value - m_YMin; }
		}

		public bool Contains(Vector2 point)
		{
			return point.x >= xMin && point.x < xMax && point.y >= yMin && point.y < yMax;
		}
	}

	public struct Color
	{
		public float r;
		public float g;
		public float b;
		public float a;

		public Color(float r, float g, float b, float a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color white { get { return new Color(1f, 1f, 1f, 1f); } }
		public static Color black { get { return new Color(0f, 0f, 0f, 1f); } }
		public static Color red { get { return new Color(1f, 0f, 0f, 1f); } }
		public static Color cyan { get { return new Color(0f, 1f, 1f, 1f); } }
	}

	public struct Color32
	{
		public byte r;
		public byte g;
		public byte b;
		public byte a;

		public Color32(byte r, byte g, byte b, byte a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static implicit operator Color(Color32 c)
		{
			return new Color(c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f);
		}
	}

	public struct Mathf
	{
		public const float PI = 3.14159274f;
		public const float Deg2Rad = 0.0174532924f;
		public const float Rad2Deg = 57.29578f;

		public static float Abs(float f)
		{
			return Math.Abs(f);
		}

		public static int Abs(int value)
		{
			return Math.Abs(value);
		}

		public static float Clamp(float value, float min, float max)
		{
			if (value < min)
			{
				value = min;
			}
			else if (value > max)
			{
				value = max;
			}
			return value;
		}

		public static float Clamp01(float value)
		{
			return Clamp(value, 0f, 1f);
		}

		public static float Lerp(float from, float to, float t)
		{
			return from + (to - from) * Clamp01(t);
		}

		public static float LerpAngle(float a, float b, float t)
		{
			float d = Repeat(b - a, 360f);
			if (d > 180f)
			{
				d -= 360f;
			}
			return a + d * Clamp01(t);
		}

		public static float Atan2(float y, float x)
		{
			return (float)Math.Atan2(y, x);
		}

		public static float Floor(float f)
		{
			return (float)Math.Floor(f);
		}

		public static float Repeat(float t, float length)
		{
			return t - Floor(t / length) * length;
		}
	}

	public sealed class Random
	{
		private static readonly System.Random generator = new System.Random();

		public static int Range(int min, int max)
		{
			if (min < max)
			{
				return generator.Next(min, max);
			}
			if (min == max)
			{
				return min;
			}
			return max + 1 + generator.Next(min - max);
		}
	}
}

namespace UnityEngine.UI
{
	public class Graphic : Behaviour
	{
		public Color color { get; set; } = Color.white;
	}

	public class Text : Graphic
	{
		public string text { get; set; } = "";
	}

	public class RawImage : Graphic
	{
		public Texture texture { get; set; }
	}
}

namespace UnityEngine.Advertisements
{
	// Unity Ads. There is no ad network here: it is ready once initialised, and records the videos it is asked to show.
	public static class Advertisement
	{
		public static string AppId { get; private set; }
		public static bool isInitialized { get; private set; }
		public static int VideosShown { get; private set; }

		public static void Initialize(string appId, bool testMode)
		{
			AppId = appId;
			isInitialized = true;
		}
		public static bool isReady() { return isInitialized; }
		public static void Show() { VideosShown++; }
		public static void Reset() { AppId = null; isInitialized = false; VideosShown = 0; }
	}
}
