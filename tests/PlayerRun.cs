using System;
using System.Diagnostics;
using System.IO;

/// <summary>
/// Starts the game as a user would (the console player, in its own process) on a data folder, feeds it
/// commands and returns what it printed (standard output, then the log of standard error).
/// </summary>
public sealed class PlayerRun
{
    public string Output { get; private set; }
    public string Log { get; private set; }

    public static string NewDataFolder()
    {
        string dir = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        return dir;
    }

    /// <summary>A data folder whose save has the control tutorial shown, so the game opens the menu.</summary>
    public static string MenuDataFolder()
    {
        string dir = NewDataFolder();
        File.WriteAllText(Path.Combine(dir, "playerprefs.json"), "{\"game_data\": \"{\\\"ShowControlTutorial\\\":true}\"}");
        return dir;
    }

    public static PlayerRun Start(string dataFolder, params string[] commands)
    {
        var info = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "Player.dll"))
        {
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
            RedirectStandardError = true,
            WorkingDirectory = AppContext.BaseDirectory,
        };
        info.Environment["GAME_DATA_DIR"] = dataFolder;
        using Process process = Process.Start(info);
        var error = process.StandardError.ReadToEndAsync();
        var output = process.StandardOutput.ReadToEndAsync();
        foreach (string command in commands) process.StandardInput.WriteLine(command);
        process.StandardInput.Close();
        if (!process.WaitForExit(120000))
        {
            process.Kill();
            throw new TimeoutException("the player did not finish");
        }
        return new PlayerRun { Output = output.Result, Log = error.Result };
    }

    public string SavedPrefs(string dataFolder) => File.ReadAllText(Path.Combine(dataFolder, "playerprefs.json"));
}
