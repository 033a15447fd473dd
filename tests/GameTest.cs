using System;
using System.IO;
using System.Text.Json.Nodes;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// Each test starts the game as the host does: a fresh engine, the server stand-in on a free
/// loopback port answering from a data folder, the scene, and frames until loading completes.
/// </summary>
public abstract class GameTest : IDisposable
{
	protected GameServerHost.RunningServer server;

	protected GameTest ()
	{
		Engine.Reset ();
		Engine.PrefsPath = null;
		// The game's static state, as a new start of the app has it.
		IsoGestureController.isoViewReloaded = false;
		IsoGestureController.scaleToMin = false;
		cAppCrashes.isExceptionProcessed = false;
		foreach (System.Reflection.FieldInfo field in typeof (cViewStack).GetFields (System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Static)) {
			(field.GetValue (null) as UnityEngine.Events.UnityEvent)?.RemoveAllListeners ();
		}
		eContextMenu.onSendGiftButtonClicked.RemoveAllListeners ();
		DG.Tweening.DOTween.defaultAutoPlay = DG.Tweening.AutoPlay.All;
	}

	/// <summary>The server's default data folder, copied so that a test may change it.</summary>
	protected static string CopyOfData ()
	{
		string target = Path.Combine (Path.GetTempPath (), "gamedata-" + Guid.NewGuid ().ToString ("N"));
		foreach (string file in Directory.GetFiles (Path.Combine (AppContext.BaseDirectory, "data"), "*", SearchOption.AllDirectories)) {
			string copy = Path.Combine (target, Path.GetRelativePath (Path.Combine (AppContext.BaseDirectory, "data"), file));
			Directory.CreateDirectory (Path.GetDirectoryName (copy));
			File.Copy (file, copy);
		}
		return target;
	}

	/// <summary>The server answering from the first of the folders that has an answer (default: data).</summary>
	protected void StartServer (params string[] dataFolders)
	{
		string data = Path.Combine (AppContext.BaseDirectory, "data");
		server = GameServerHost.Start (0, dataFolders.Length == 0 || dataFolders [0] == null ? new[] { data } : dataFolders);
	}

	/// <summary>Makes the scene and runs frames until the hub is loaded.</summary>
	protected void Launch (string dataFolder = null)
	{
		if (server == null) {
			StartServer (dataFolder);
		}
		Host.MakeScene ();
		Engine.Step ();
		Singleton<cData>.Instance.GameData.ServerIP = server.BaseUrl;
		Assert.True (Engine.RunUntil (() => Singleton<cLoading>.Instance.loadingPhase == kLoading.LOADING_PHASE.LoadingCompleted, 30f), "loading did not complete");
		Host.Run (1f);
	}

	/// <summary>Launches and closes the start announcement, so that no view covers the town.</summary>
	protected void LaunchTown (string dataFolder = null)
	{
		Launch (dataFolder);
		Do ("tap AnnouncementDialog(Clone)/okButton");
	}

	/// <summary>The app goes to the background, is ended, and starts again with its saved prefs.</summary>
	protected void Relaunch (string prefs)
	{
		Do ("pause");
		Engine.PrefsPath = null;
		Engine.Reset ();
		Engine.PrefsPath = prefs;
		Launch ();
	}

	protected static mPlayer Player {
		get { return Singleton<cData>.Instance.PlayerData; }
	}

	protected static void Do (string command)
	{
		Host.Execute (command);
	}

	protected static GameObject Find (string path)
	{
		return Host.Locate (path);
	}

	protected static string Label (string path)
	{
		GameObject go = Find (path);
		Assert.True (go != null, "no object at " + path);
		return go.GetComponent<UILabel> ().text;
	}

	/// <summary>Runs frames at the host's pace until done() or the time is up.</summary>
	protected static bool Until (Func<bool> done, float seconds = 15f)
	{
		for (float t = 0; t < seconds; t += 0.5f) {
			if (done ()) {
				return true;
			}
			Host.Run (0.5f);
		}
		return done ();
	}

	/// <summary>Changes one answer of a data folder (command "gu/f" → gu/f.json): edit gets the answer's JSON and changes it.</summary>
	protected static string Change (string data, string command, Action<JsonObject> edit)
	{
		string file = Path.Combine (data, command + ".json");
		JsonObject answer = JsonNode.Parse (File.ReadAllText (file)).AsObject ();
		edit (answer);
		File.WriteAllText (file, answer.ToJsonString ());
		return data;
	}

	/// <summary>Replaces the server's answer to one command in a data folder.</summary>
	protected static void Answer (string data, string command, string json)
	{
		string file = Path.Combine (data, command + ".json");
		Directory.CreateDirectory (Path.GetDirectoryName (file));
		File.WriteAllText (file, json);
	}

	/// <summary>A copy of the default data with one answer changed.</summary>
	protected static string DataWith (string command, Action<JsonObject> edit)
	{
		return Change (CopyOfData (), command, edit);
	}

	/// <summary>A copy of the default data with one answer replaced.</summary>
	protected static string DataWith (string command, string json)
	{
		string data = CopyOfData ();
		Answer (data, command, json);
		return data;
	}

	/// <summary>Sets values in the player's data of the start answer (gu/f, "i4").</summary>
	protected static string SetPlayer (string data, params (string key, object value)[] values)
	{
		Change (data, "gu/f", answer => {
			foreach (var (key, value) in values) {
				answer ["i4"] [key] = JsonValue.Create (value);
			}
		});
		return data;
	}

	/// <summary>A copy of the data whose start answer has these player values (gold i22, gems i17, vault i172 ...).</summary>
	protected static string DataWithPlayer (params (string key, object value)[] values)
	{
		return SetPlayer (CopyOfData (), values);
	}

	public virtual void Dispose ()
	{
		Engine.Reset ();
		if (server != null) {
			server.Dispose ();
		}
	}
}
