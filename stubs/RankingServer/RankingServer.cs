// Stand-in for the ranking web server (its PHP gateway and the social-service check): HTTP on
// 127.0.0.1. database.php runs the posted SQL as sent on a real MariaDB; isFollowing.php answers
// from a list of followed names that it is given. Settings (environment): RANKING_PORT,
// RANKING_PASS (the password it expects), RANKING_FOLLOWED (names, comma-separated), RANKING_DB
// (the MariaDB connection string).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using System.Web;
using MySqlConnector;

public static class RankingServer {
	public const string DefaultDb = "Server=/run/mysqld/mysqld.sock;Protocol=Unix;User=ranking;Password=ranking;Database=melvolor_ranking";

	static void Main() {
		string port = Setting("RANKING_PORT", "8088");
		Start(port, Setting("RANKING_PASS", ""), Setting("RANKING_FOLLOWED", "").Split(','), Setting("RANKING_DB", DefaultDb));
		Console.WriteLine("ranking server on 127.0.0.1:" + port);
		Thread.Sleep(Timeout.Infinite);
	}

	public static string Setting(string name, string fallback) { return Environment.GetEnvironmentVariable(name) ?? fallback; }

	public static void Start(string port, string pass, string[] followed, string db) {
		var listener = new HttpListener();
		listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
		listener.Start();
		new Thread(() => {
			while (true) {
				HttpListenerContext c = listener.GetContext();
				var form = HttpUtility.ParseQueryString(new StreamReader(c.Request.InputStream).ReadToEnd());
				string path = c.Request.Url.AbsolutePath, answer = "";
				if (path == "/twitter/isFollowing.php") answer = Array.IndexOf(followed, form["name"]) >= 0 ? "true" : "false";
				else if (path != "/ranking/database/database.php") c.Response.StatusCode = 404;
				else answer = form["p"] == pass ? Run(form["s"], db) : "<ERROR>";
				byte[] body = Encoding.UTF8.GetBytes(answer);
				c.Response.OutputStream.Write(body, 0, body.Length);
				c.Response.Close();
			}
		}) { IsBackground = true }.Start();
	}

	// Rows joined by <BR>, columns by commas; <ERROR> and the message when the statement fails.
	static string Run(string sql, string db) {
		try {
			using var connection = new MySqlConnection(db);
			connection.Open();
			using MySqlDataReader reader = new MySqlCommand(sql, connection).ExecuteReader();
			var rows = new List<string>();
			while (reader.Read()) {
				var columns = new string[reader.FieldCount];
				for (int i = 0; i < columns.Length; i++) {
					object v = reader.GetValue(i);
					columns[i] = v is DateTime d ? d.ToString("yyyy-MM-dd HH:mm:ss") : Convert.ToString(v, System.Globalization.CultureInfo.InvariantCulture);
				}
				rows.Add(string.Join(",", columns));
			}
			return string.Join("<BR>", rows);
		} catch (Exception e) {
			return "<ERROR>" + e.Message;
		}
	}
}
