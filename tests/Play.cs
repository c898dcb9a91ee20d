using System;
using System.IO;
using MySqlConnector;
using UnityEngine;
using Xunit;

// The scripts share static state, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts the game as the example does, with the ranking server stand-in on 127.0.0.1:18088.
static class Play {
	static readonly string db = RankingServer.Setting("RANKING_DB", RankingServer.DefaultDb);

	static bool started;

	// Each test class calls this first.
	public static void Start() {
		if (started) return;
		started = true;
		RankingServer.Start("18088", DataBaseAccesser.PASS, new[] { "followed" }, db);
		Game.Start();
		DataBaseAccesser.SERVER = "http://127.0.0.1:18088/";
	}

	public static void Load(string scene) {
		Engine.Load(scene);
		Game.Run("wait 0.1");
	}

	public static void Run(params string[] commands) {
		foreach (string c in commands) Game.Run(c);
	}

	public static GameObject Find(string name) { return GameObject.Find(name); }
	public static string Text(string name) { return Find(name).GetComponent<UILabel>().text; }

	public static string Output(Action action) {
		TextWriter old = Console.Out;
		var log = new StringWriter();
		Console.SetOut(log);
		try {
			action();
		} finally {
			Console.SetOut(old);
		}
		return log.ToString();
	}

	public static void Sql(string sql, params object[] values) {
		using var connection = new MySqlConnection(db);
		connection.Open();
		var command = new MySqlCommand(sql, connection);
		for (int i = 0; i < values.Length; i++) command.Parameters.AddWithValue("@" + i, values[i]);
		command.ExecuteNonQuery();
	}
}
