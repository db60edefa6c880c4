// Stand-in for the Game Jolt API, not the API itself: client and server in memory. The accounts
// are the lines of gamejolt-users.txt ("name token"); the web page's user comes from the
// environment variables GJAPI_USERNAME and GJAPI_TOKEN, and the login window reads standard input.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public static class GJAPI {
	static string[] accounts;
	static string user;

	public static void Init (int gameId, string privateKey, bool verbose, int version) {
		accounts = File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "gamejolt-users.txt"));
		user = null;
		Scores.entries.Clear();
	}

	public static class Users {
		public static event Action<bool> VerifyCallback;

		// Answers on the next frame, as the web request would.
		public static void Verify (string name, string token) {
			bool success = Array.IndexOf(accounts, name + " " + token) >= 0;
			user = success ? name : null;
			new GameObject("GJAPI request").AddComponent<Request>().answer = () => {
				if (VerifyCallback != null) VerifyCallback(success);
			};
		}
	}

	public static class Scores {
		// "table user score", one entry for each score added.
		public static List<string> entries = new List<string>();

		public static void Add (string score, uint sort, int table, string extra) {
			if (user == null) return;
			entries.Add(table + " " + user + " " + score);
			Host.Print("Game Jolt", "score added to table " + table + ": " + user + " " + score);
		}
	}

	class Request : MonoBehaviour {
		public Action answer;
		void Update () {
			answer();
			Destroy(gameObject);
		}
	}
}

public static class GJAPIHelper {
	public static class Users {
		public static void GetFromWeb (Action<string, string> callback) {
			string name = Environment.GetEnvironmentVariable("GJAPI_USERNAME"), token = Environment.GetEnvironmentVariable("GJAPI_TOKEN");
			if (name != null && token != null) callback(name, token);
		}

		public static void ShowLogin () {
			Host.Print("Game Jolt", "login: enter your name and token");
			string[] login = (Console.ReadLine() ?? "").Split(' ');
			if (login.Length == 2) GJAPI.Users.Verify(login[0], login[1]);
		}
	}
}
