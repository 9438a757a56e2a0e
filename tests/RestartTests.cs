/*
 * Runs Host.dll as a separate process twice against one temporary data folder, writing commands to
 * its standard input and checking its standard output. The first run clicks BtnTicket, opens the
 * exit panel with Escape and confirms with BtnYes. The second run starts fresh and must show the
 * same ticket level and nearly the same money.
 */
using System.Diagnostics;
using System.IO;
using System.Text.RegularExpressions;
using Xunit;

/// <summary>
/// Quitting from the exit panel saves; the next start of the host brings the progress back.
/// </summary>
public class RestartTests
{
    private static string Host(string _saveFolder, string _commands)
    {
        ProcessStartInfo start = new ProcessStartInfo("dotnet", "Host.dll");
        // Host.dll is looked up next to the assembly that holds Commands.
        start.WorkingDirectory = Path.GetDirectoryName(typeof(Commands).Assembly.Location);
        // Both runs get the same data folder, so the second run can find what the first one
        // stored.
        start.Environment["XDG_DATA_HOME"] = _saveFolder;
        start.RedirectStandardInput = true;
        start.RedirectStandardOutput = true;
        using (Process host = Process.Start(start))
        {
            host.StandardInput.Write(_commands);
            // Closing input ends the command list, so the host can finish and ReadToEnd returns.
            host.StandardInput.Close();
            string output = host.StandardOutput.ReadToEnd();
            Assert.True(host.WaitForExit(60000));
            return output;
        }
    }

    private static long Money(string _show)
    {
        // Takes the first number after ImageMoney/Text; if the output has no such line, the parse
        // throws and the test fails.
        return long.Parse(Regex.Match(_show, "ImageMoney/Text: (\\d+)").Groups[1].Value);
    }

    [Fact]
    public void QuitFromTheExitPanelSavesAndTheNextStartLoadsIt()
    {
        // The process id in the folder name keeps separate test processes from sharing saves.
        string saveFolder = Path.Combine(Path.GetTempPath(), "ProgramRestart" + System.Environment.ProcessId);
        // A leftover folder is removed so the first run starts with no save.
        if (Directory.Exists(saveFolder))
        {
            Directory.Delete(saveFolder, true);
        }
        string first = Host(saveFolder, "wait 80\nclick UIManage/MainPanel/BtnTicket\nkey Escape\nshow\nclick UIManage/ExitPanel/BG1/BtnYes\nshow\n");
        Assert.Contains("BtnTicket/LevelText: 2\n", first);
        // Nothing follows the Yes click, so the last show never ran: the host had already quit.
        Assert.EndsWith("click UIManage/ExitPanel/BG1/BtnYes -> UIManage/ExitPanel/BG1/BtnYes\n", first);

        string second = Host(saveFolder, "wait 5\nshow\nquit\n");
        Assert.Contains("BtnTicket/LevelText: 2\n", second);
        // Allows up to 10 more money, for any gain during the second run's wait.
        Assert.InRange(Money(second), Money(first), Money(first) + 10);
    }
}
