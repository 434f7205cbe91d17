// Stand-ins for what hosts the game: the Android activity (com.unity3d.player.UnityPlayer.currentActivity)
// and the Flash host page. They answer the settings that the player gives them and print what they are told.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine {
	public class AndroidJavaObject {
		// Whether the activity reports the game center installed; not unless told.
		public static bool gameCenterInstalled;

		public T Call<T> (string methodName) {
			if (methodName != "gameCenterInstalled") throw new ArgumentException("the activity has no " + methodName);
			return (T)(object)gameCenterInstalled;
		}

		// exit ends the game loop.
		public void Call (string methodName) {
			if (methodName != "exit") throw new ArgumentException("the activity has no " + methodName);
			Engine.Print("activity: exit");
			Engine.Exited = true;
		}
	}

	public class AndroidJavaClass : AndroidJavaObject {
		public AndroidJavaClass (string className) {}
		public T GetStatic<T> (string fieldName) where T : AndroidJavaObject, new() { return new T(); }
	}

	public static class Flash {
		public static class ActionScript {
			// What the page answers, by expression.
			public static readonly Dictionary<string, string> page = new Dictionary<string, string>();

			public static T Expression<T> (string expression) {
				string answer;
				return page.TryGetValue(expression, out answer) ? (T)Convert.ChangeType(answer, typeof(T), CultureInfo.InvariantCulture) : default(T);
			}

			public static void Statement (string statement) { Engine.Print("host page: " + statement); }
		}
	}
}
