// The start: loads the scene "coinotoshi" (built in code by Scene) on the stand-in engine and runs it on typed commands.
using System;
using System.IO;
using UnityEngine;

static class Program {
	static int Main(string[] args) {
		TextReader input = args.Length > 0 ? new StreamReader(args[0]) : Console.In;
		Host.LoadScene("coinotoshi", Scene.Build);
		string line;
		while ((line = input.ReadLine()) != null) {
			int hash = line.IndexOf('#');
			if (hash >= 0) line = line.Substring(0, hash);
			string[] words = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0) continue;
			if (words[0] == "quit") break;
			if (!Commands.Run(words)) {
				Console.Error.WriteLine("unknown command: " + line.Trim());
				return 2;
			}
		}
		Host.Quit();
		return 0;
	}
}
