using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;
using SydaTia.Game;

namespace Example
{
	/// <summary>
	/// The host's part of the first scene: it creates the GameMgr object, as the scene holds it,
	/// and runs the player loop for the seconds given on the command line (default 10). There is
	/// no screen, so at the end it prints the texts that the open panels show.
	/// </summary>
	public static class Program
	{
		public static void Main(string[] args)
		{
			float seconds = args.Length > 0 ? float.Parse(args[0], CultureInfo.InvariantCulture) : 10f;
			new GameObject("GameMgr").AddComponent<GameMgr>();
			EngineLoop.Run(seconds);

			Console.WriteLine("Screen after " + seconds + " s:");
			foreach (Text text in UnityEngine.Object.FindObjectsOfType<Text>())
			{
				if (text.gameObject.activeInHierarchy && !string.IsNullOrEmpty(text.text))
				{
					Console.WriteLine("  " + PathOf(text.transform) + ": " + text.text);
				}
			}
		}

		private static string PathOf(Transform t)
		{
			return t.parent == null ? t.name : PathOf(t.parent) + "/" + t.name;
		}
	}
}
