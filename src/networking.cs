/*
 * Lets a player host or join a networked game through Unity's master server. While unconnected,
 * OnGUI offers starting a server or requesting hosts, and Update polls until hosts arrive, storing
 * them as buttons to connect to. Whether hosting or joining, the connection callbacks spawn a
 * networked player at spawnObject.
 */
using System;
using UnityEngine;
[Serializable]
public class networking : MonoBehaviour
{
	public GameObject playerPrefab;
	public Transform spawnObject;
	public string gameName;
	private bool refreshing;
	private HostData[] hostData;
	public networking()
	{
		gameName = "level1";
	}
	public virtual void OnGUI()
	{
		if (!Network.isClient && !Network.isServer)
		{
			if (GUI.Button(new Rect(Screen.width / 2, Screen.height / 2, 100, 20), "Start Server"))
			{
				startServer();
			}
			if (GUI.Button(new Rect(Screen.width / 2, Screen.height / 2 + 30, 100, 20), "Refresh Hosts"))
			{
				Debug.Log("Refresh");
				refreshHostList();
			}
			if (hostData != null)
			{
				for (int i = 0; i < hostData.Length; i++)
				{
					if (GUI.Button(new Rect(Screen.width / 2, Screen.height / 2 + 60 + i * 30, 100, 20), hostData[i].gameName))
					{
						Network.Connect(hostData[i]);
					}
				}
			}
		}
	}
	public virtual void Update()
	{
		// Polling stops at the first non-empty list, so hosts registering later need another
		// refresh; an empty result keeps polling every frame.
		if (refreshing && MasterServer.PollHostList().Length > 0)
		{
			refreshing = false;
			Debug.Log(MasterServer.PollHostList().Length);
			hostData = MasterServer.PollHostList();
		}
	}
	public virtual void startServer()
	{
		// Allows up to 32 connections on port 25001 without NAT punchthrough, and registers under
		// gameName so refreshHostList can find it.
		Network.InitializeServer(32, 25001, false);
		MasterServer.RegisterHost(gameName, "Tutorial Game", " this is a tutorial");
	}
	public virtual void OnServerInitialized()
	{
		Debug.Log("server initialized");
		spawnPlayer();
	}
	public virtual void OnConnectedToServer()
	{
		spawnPlayer();
	}
	public virtual void spawnPlayer()
	{
		Network.Instantiate(playerPrefab, spawnObject.position, Quaternion.identity, 0);
	}
	public virtual void OnMasterServerEvent(MasterServerEvent mse)
	{
		if (mse == MasterServerEvent.RegistrationSucceeded)
		{
			Debug.Log("Registered Server");
		}
	}
	public virtual void refreshHostList()
	{
		MasterServer.RequestHostList(gameName);
		refreshing = true;
	}
	public virtual void Main()
	{
	}
}
