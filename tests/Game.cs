// Runs the start (Player) as a user does: a process fed a command file, with its own PlayerPrefs file.
using System;
using System.Diagnostics;
using System.IO;

class Game {
	/// <summary>
	/// A fresh file for each Game keeps tests apart, while every Run of the same Game shares it, so
	/// a later start sees what an earlier one saved.
	/// </summary>
	public readonly string Prefs = Path.Combine(Path.GetTempPath(), "endance-" + Guid.NewGuid().ToString("N") + ".txt");
	public string Lang = "en_US.UTF-8";
	public string Errors = "";

	// what `show` and the rest printed
	public string Run(string commands) {
		ProcessStartInfo psi = new ProcessStartInfo("dotnet", "exec \"" + Path.Combine(AppContext.BaseDirectory, "Player.dll") + "\"");
		psi.RedirectStandardInput = psi.RedirectStandardOutput = psi.RedirectStandardError = true;
		psi.WorkingDirectory = Path.GetTempPath();
		psi.Environment["PLAYERPREFS_PATH"] = Prefs;
		psi.Environment["LANG"] = Lang;
		using (Process p = Process.Start(psi)) {
			// Tests write commands separated by "; " and the process reads one command per line.
			p.StandardInput.Write(commands.Replace("; ", "\n"));
			// Closing the input ends the command list, so the process can run to its end.
			p.StandardInput.Close();
			// Standard error is read in the background while standard output is read to its end,
			// so neither pipe can fill up and stall the process.
			System.Threading.Tasks.Task<string> err = p.StandardError.ReadToEndAsync();
			string output = p.StandardOutput.ReadToEnd();
			p.WaitForExit();
			Errors = err.Result;
			return output;
		}
	}

	// a saved key, as the start's PlayerPrefs file holds it
	public string Saved(string key) {
		foreach (string line in File.ReadAllLines(Prefs)) {
			string[] f = line.Split('\t');
			// Each line holds tab-separated fields with the key second and the value third; an
			// unknown key gives null.
			if (f.Length >= 3 && f[1] == key) return f[2];
		}
		return null;
	}
}
