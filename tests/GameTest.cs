using System;
using System.IO;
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

	public virtual void Dispose ()
	{
		Engine.Reset ();
		if (server != null) {
			server.Dispose ();
		}
	}
}
