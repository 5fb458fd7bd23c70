/*
 * Drives the example's scene through the stub engine and checks the state left after set numbers
 * of 0.02 s frames. Before every test, the constructor resets the static scene, input, level,
 * clock and network flags. It captures console output in log for comparison, and points
 * MASTERSERVER_DIR at a fresh temporary folder, which MasterServer reads on every call, so hosts
 * registered in one test are not listed in another.
 */
using UnityEngine;
using Xunit;

// Each test runs the example's scene. Engine state is static: the tests stay in this one class.
public class SceneTests
{
	StringWriter log = new();

	public SceneTests()
	{
		GameObject.scene.Clear();
		Input.axes.Clear();
		Input.keys.Clear();
		Application.level = null;
		Time.time = 0;
		Network.isServer = Network.isClient = false;
		Console.SetOut(log);
		Environment.SetEnvironmentVariable("MASTERSERVER_DIR", Directory.CreateTempSubdirectory().FullName);
		Scene.Build();
	}

	static Transform Find(string name) => GameObject.scene.Single(g => g.name == name).transform;

	static void Near(Vector3 expected, Vector3 actual) => Assert.True((expected - actual).magnitude < 0.001f, actual.ToString());

	[Fact]
	public void SplashFadesInAndOutThenAsksForNextScene()
	{
		var texture = Find("logo").GetComponent<GUITexture>();
		Engine.Frame(25);
		Assert.Equal(0f, texture.color.a);
		Engine.Frame(51);
		Assert.Equal(0.5f, texture.color.a);
		Engine.Frame(65);
		Assert.Equal(0f, texture.color.a);
		Assert.Null(Application.level);
		Engine.Frame(15);
		Assert.Equal(1, Application.level);
	}

	[Fact]
	public void CameraTakesPositionNotRotation()
	{
		Find("astronaut").position = new Vector3(1, 2, 3);
		Find("astronaut").Rotate(0, 90, 0);
		Engine.Frame();
		Near(new Vector3(1, 2, 3), Find("camera").position);
		Near(new Vector3(0, 0, 1), Find("camera").forward);
	}

	[Fact]
	public void SunTurnsAboutY()
	{
		// Turning forward from +Z to +X in 45 frames is 90°, or 2° a frame, the speed Scene.Build
		// gives the sun.
		Engine.Frame(45);
		Near(new Vector3(1, 0, 0), Find("sun").forward);
	}

	[Fact]
	public void FlightAcceleratesAndRolls()
	{
		Input.axes["Vertical"] = 1;
		Input.axes["Horizontal"] = -0.5f;
		Engine.Frame(10);
		// The rigidbody moves after each FixedUpdate, so velocity growing by (-0.5, 0, 1) a frame
		// gives a position of 0.02 × (1 + … + 10) = 1.1 along z and -0.55 along x.
		Near(new Vector3(-5, 0, 10), Find("astronaut").GetComponent<Rigidbody>().velocity);
		Near(new Vector3(-0.55f, 0, 1.1f), Find("astronaut").position);
		Input.axes.Clear();
		Input.axes["Ver"] = 1;
		Engine.Frame(9);
		Near(new Vector3(0, 1, 0), Find("astronaut").right);
	}

	[Fact]
	public void EscapeAsksForMenu()
	{
		Engine.Frame();
		Assert.Null(Application.level);
		Input.keys.Add("escape");
		Engine.Frame();
		Assert.Equal("menu", Application.level);
	}

	[Fact]
	public void HudWarnsOnlyOutOfRange()
	{
		Engine.Frame();
		Assert.Equal("Velocity: (0.0, 0.0, 0.0)", GUI.drawn[1]);
		Assert.Equal(4, GUI.drawn.Count);
		// At z = 16 the astronaut is 21 from the shuttle at z = -5, past the maxDistance of 20; at
		// the start it is 5 away.
		Find("astronaut").position = new Vector3(0, 0, 16);
		Engine.Frame();
		Assert.Equal(2, GUI.drawn.Count(l => l == "Warning: Get back in range of your ship!"));
	}

	[Fact]
	public void TeleportStopsShortOfTheWall()
	{
		Input.keys.Add("Fire1");
		Engine.Frame(2);
		// The wall spans z 16 to 17, so 15 stays one unit short of its near face.
		Near(new Vector3(0, 0, 12), Find("astronaut").position);
		Engine.Frame();
		Near(new Vector3(0, 0, 15), Find("astronaut").position);
	}

	[Fact]
	public void StartServerSpawnsAndRegisters()
	{
		GUI.click = "Start Server";
		Engine.Frame();
		Assert.True(Network.isServer);
		Assert.Equal("server initialized\nRegistered Server\n", log.ToString());
		Assert.NotNull(Find("player(Clone)").GetComponent<network_view>());
		Near(new Vector3(0, 0, -5), Find("player(Clone)").position);
		Engine.Frame();
		Assert.Equal(2, GUI.drawn.Count);
	}

	[Fact]
	public void RefreshFindsHostedGameAndJoins()
	{
		GUI.click = "Refresh Hosts";
		Engine.Frame(2);
		Assert.Equal(4, GUI.drawn.Count);
		GUI.click = "Start Server";
		Engine.Frame();
		// Now as another program on this machine.
		Network.isServer = false;
		MasterServer.RegisterHost("level1", "Other Game", "");
		GUI.click = "Refresh Hosts";
		Engine.Frame(2);
		Assert.Contains("[Tutorial Game]", GUI.drawn);
		// Slicing off the brackets that Button adds gives text GUI.click can match.
		GUI.click = GUI.drawn[5][1..^1];
		Engine.Frame();
		Assert.True(Network.isClient);
		Assert.Equal(2, GameObject.scene.Count(g => g.name == "player(Clone)"));
		Assert.Equal("Refresh\nserver initialized\nRegistered Server\nRegistered Server\nRefresh\n2\n", log.ToString());
	}
}
