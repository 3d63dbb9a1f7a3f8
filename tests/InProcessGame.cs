using System.IO;
using System.Linq;
using UnityEngine;

/// <summary>
/// The game booted in this process on a data folder, driven by the player's commands, so a test can
/// reach its objects: end a fight through a fighter's own HP, or read the save it holds.
/// </summary>
public sealed class InProcessGame
{
    readonly StringWriter output = new StringWriter();
    readonly GamePlayer player;
    public readonly string Folder;

    public InProcessGame(string folder, params string[][] commands)
    {
        Folder = TestEngine.Fresh(folder);
        player = new GamePlayer(output);
        player.Boot();
        Do(commands.SelectMany(c => c).ToArray());
    }

    /// <summary>Runs the commands and returns what they printed.</summary>
    public string Do(params string[] commands)
    {
        int from = output.GetStringBuilder().Length;
        foreach (string line in commands) player.Execute(line);
        return output.ToString().Substring(from);
    }

    public string Show() => Do("show");

    public T Fighter<T>() where T : BaseCharacter => Object.FindObjectsOfType<T>().Single(c => !c.isDead);

    // HP to zero through the fighter's own HP setter: its death (or training refill) runs from there.
    public void Ko<T>() where T : BaseCharacter => Fighter<T>().HP = 0;

    public string Saved => File.ReadAllText(Path.Combine(Folder, "playerprefs.json"));
}
