// Stand-in for the Unity engine and its master server: what the scripts call, a scene, a frame loop
// (Engine.Frame), input and GUI.
using System.Collections;
using N = System.Numerics;

namespace UnityEngine;

public struct Vector3
{
	public float x, y, z;
	public Vector3(float x, float y, float z) => (this.x, this.y, this.z) = (x, y, z);
	internal Vector3(N.Vector3 v) : this(v.X, v.Y, v.Z) { }
	internal N.Vector3 n => new(x, y, z);
	public float magnitude => n.Length();
	public Vector3 normalized => new(N.Vector3.Normalize(n));
	public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.n + b.n);
	public static Vector3 operator -(Vector3 a, Vector3 b) => new(a.n - b.n);
	public static Vector3 operator *(Vector3 a, float d) => new(a.n * d);
	public override string ToString() => FormattableString.Invariant($"({x:F1}, {y:F1}, {z:F1})");
}

public struct Quaternion
{
	internal N.Quaternion q;
	public static readonly Quaternion identity = new() { q = N.Quaternion.Identity };
}

public struct Color
{
	public float a;
}

public record struct Rect(float x, float y, float width, float height);

public struct RaycastHit
{
	public Vector3 point;
}

public enum MasterServerEvent
{
	RegistrationSucceeded
}

public class HostData
{
	public string gameName;
}

public class GameObject
{
	public static List<GameObject> scene = new();
	public string name;
	public Transform transform;
	internal List<Component> components = new();
	public GameObject(string name)
	{
		this.name = name;
		transform = AddComponent<Transform>();
		scene.Add(this);
	}
	public T AddComponent<T>() where T : Component, new()
	{
		var c = new T { gameObject = this };
		components.Add(c);
		return c;
	}
	public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
}

public class Component
{
	public GameObject gameObject;
	public Transform transform => gameObject.transform;
	public T GetComponent<T>() => gameObject.GetComponent<T>();
	internal Component Clone(GameObject g)
	{
		var c = (Component)MemberwiseClone();
		c.gameObject = g;
		return c;
	}
}

public class Transform : Component
{
	public Vector3 position;
	public Quaternion rotation = Quaternion.identity;
	public Vector3 forward => new(N.Vector3.Transform(N.Vector3.UnitZ, rotation.q));
	public Vector3 right => new(N.Vector3.Transform(N.Vector3.UnitX, rotation.q));
	public void Rotate(float x, float y, float z) => rotation.q *= N.Quaternion.CreateFromYawPitchRoll(y / 57.29578f, x / 57.29578f, z / 57.29578f);
}

public class Rigidbody : Component
{
	public Vector3 velocity;
}

// Axis-aligned, centred on its object.
public class BoxCollider : Component
{
	public Vector3 size;
}

public class GUITexture : Component
{
	public Color color;
}

public class MonoBehaviour : Component
{
	public Coroutine StartCoroutine_Auto(IEnumerator routine)
	{
		var c = new Coroutine { e = routine };
		Engine.coroutines.Add(c);
		c.Step();
		return c;
	}
}

public class Coroutine
{
	internal IEnumerator e;
	object wait;
	float until;
	bool done;
	internal void Step()
	{
		if (!done && Time.time >= until && !(wait is Coroutine c && !c.done))
		{
			done = !e.MoveNext();
			wait = e.Current;
			until = Time.time + (wait is WaitForSeconds w ? w.seconds : Time.deltaTime);
		}
	}
}

public class WaitForSeconds
{
	internal float seconds;
	public WaitForSeconds(float seconds) => this.seconds = seconds;
}

public static class Engine
{
	internal static List<Coroutine> coroutines = new();
	static HashSet<MonoBehaviour> started = new();
	internal static T[] All<T>() => GameObject.scene.ToArray().SelectMany(g => g.components.OfType<T>()).ToArray();
	internal static void Send(string method, params object[] args)
	{
		foreach (var b in All<MonoBehaviour>())
		{
			if ((method != "Start" || started.Add(b)) && b.GetType().GetMethod(method)?.Invoke(b, args) is IEnumerator e)
			{
				b.StartCoroutine_Auto(e);
			}
		}
	}
	public static void Frame(int count = 1)
	{
		while (count-- > 0)
		{
			Send("Start");
			Send("FixedUpdate");
			Array.ForEach(All<Rigidbody>(), r => r.transform.position += r.velocity * Time.deltaTime);
			Send("Update");
			coroutines.ToList().ForEach(c => c.Step());
			GUI.drawn.Clear();
			GUI.rects.Clear();
			Send("OnGUI");
			GUI.click = null;
			Input.last = new(Input.keys);
			Time.time += Time.deltaTime;
		}
	}
}

public static class Time
{
	/// <summary>
	/// Here deltaTime is a fixed 0.02 s field, unlike Unity, where it is a read-only property
	/// measured each frame.
	/// </summary>
	public static float deltaTime = 0.02f, time;
}

public static class Mathf
{
	public static float Lerp(float a, float b, float t) => a + (b - a) * Math.Clamp(t, 0, 1);
}

public static class Screen
{
	public static int width = 800, height = 600;
}

public static class Debug
{
	public static void Log(object message) => Console.WriteLine(message);
}

public static class Application
{
	public static object level;
	/// <summary>
	/// Only the index or name is recorded. Unlike Unity, no scene is loaded and the current objects
	/// stay.
	/// </summary>
	public static void LoadLevel(int index) => level = index;
	public static void LoadLevel(string name) => level = name;
}

public static class Input
{
	public static Dictionary<string, float> axes = new();
	public static HashSet<string> keys = new(), last = new();
	/// <summary>
	/// An axis with no entry gives 0 here, unlike Unity, which throws for an axis not set up in its
	/// input manager.
	/// </summary>
	public static float GetAxis(string name) => axes.GetValueOrDefault(name);
	public static bool GetButton(string name) => keys.Contains(name);
	public static bool GetKeyDown(string name) => keys.Contains(name) && !last.Contains(name);
}

public static class GUI
{
	public static List<string> drawn = new();
	public static string click;
	internal static HashSet<Rect> rects = new();
	public static void Label(Rect position, string text) => drawn.Add(text);
	public static bool Button(Rect position, string text)
	{
		drawn.Add("[" + text + "]");
		// The first button at a rect takes the click.
		return rects.Add(position) & text == click;
	}
}

public static class Physics
{
	public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
	{
		hitInfo = default;
		var d = N.Vector3.Normalize(direction.n);
		var hit = false;
		foreach (var b in Engine.All<BoxCollider>())
		{
			var p = (b.transform.position.n - b.size.n / 2 - origin.n) / d;
			var q = (b.transform.position.n + b.size.n / 2 - origin.n) / d;
			var near = N.Vector3.Min(p, q);
			var far = N.Vector3.Max(p, q);
			var t = Math.Max(Math.Max(near.X, near.Y), near.Z);
			if (t >= 0 && t <= Math.Min(Math.Min(far.X, far.Y), far.Z) && t <= maxDistance)
			{
				maxDistance = t;
				hitInfo.point = new(origin.n + d * t);
				hit = true;
			}
		}
		return hit;
	}
}

public static class Network
{
	public static bool isClient, isServer;
	/// <summary>
	/// The arguments are ignored and nothing listens, unlike Unity, which opens a server on
	/// listenPort; OnServerInitialized is sent at once.
	/// </summary>
	public static void InitializeServer(int connections, int listenPort, bool useNat)
	{
		isServer = true;
		Engine.Send("OnServerInitialized");
	}
	/// <summary>
	/// hostData is ignored and no connection is made. Unity connects to the host and sends
	/// OnConnectedToServer only once that succeeds.
	/// </summary>
	public static void Connect(HostData hostData)
	{
		isClient = true;
		Engine.Send("OnConnectedToServer");
	}
	/// <summary>
	/// group is ignored and only this process gets the copy, unlike Unity, which also instantiates
	/// it on the other connected peers.
	/// </summary>
	public static GameObject Instantiate(GameObject prefab, Vector3 position, Quaternion rotation, int group)
	{
		var g = new GameObject(prefab.name + "(Clone)");
		g.components = prefab.components.Select(c => c.Clone(g)).ToList();
		g.transform = g.GetComponent<Transform>();
		g.transform.position = position;
		g.transform.rotation = rotation;
		return g;
	}
}

// A host is a file in MASTERSERVER_DIR/gameType while its program runs.
public static class MasterServer
{
	static HostData[] hosts;
	static DirectoryInfo Folder(string gameType) => Directory.CreateDirectory(Path.Combine(Environment.GetEnvironmentVariable("MASTERSERVER_DIR") ?? Path.GetTempPath() + "masterserver", gameType));
	public static void RegisterHost(string gameType, string gameName, string comment)
	{
		var f = Path.Combine(Folder(gameType).FullName, gameName);
		File.WriteAllText(f, comment);
		AppDomain.CurrentDomain.ProcessExit += (s, e) => File.Delete(f);
		Engine.Send("OnMasterServerEvent", MasterServerEvent.RegistrationSucceeded);
	}
	public static void RequestHostList(string gameType) => hosts = Folder(gameType).GetFiles().Select(f => new HostData { gameName = f.Name }).ToArray();
	public static HostData[] PollHostList() => hosts;
}
