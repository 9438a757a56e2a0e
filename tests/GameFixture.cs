using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// One started game for the process (LoadGame starts it once), on a new save in a folder of its own.
/// </summary>
public class GameFixture
{
    public readonly string m_strStartShow;

    public GameFixture()
    {
        Environment.SetEnvironmentVariable("XDG_DATA_HOME", Path.Combine(Path.GetTempPath(), "ProgramTests" + Environment.ProcessId));
        PlayerPrefs.DeleteAll();
        Commands.StartGame();
        m_strStartShow = Run("wait 5", "show");
    }

    /// <summary>Runs the host's commands and gives back what they printed.</summary>
    public static string Run(params string[] _lines)
    {
        StringWriter output = new StringWriter();
        foreach (string line in _lines)
        {
            Commands.Execute(line, output);
        }
        return output.ToString();
    }

    /// <summary>Runs the game a frame at a time until the condition holds, for at most that much game time.</summary>
    public static bool WaitUntil(Func<bool> _condition, float _seconds)
    {
        for (float time = 0; time < _seconds; time += Time.deltaTime)
        {
            if (_condition())
            {
                return true;
            }
            EngineLoop.Frame();
        }
        return _condition();
    }
}

[CollectionDefinition("Game")]
public class GameCollection : ICollectionFixture<GameFixture>
{
}
