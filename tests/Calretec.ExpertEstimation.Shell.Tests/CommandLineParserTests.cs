/*
 * Checks that shortcut switches parse into ShellArgs and that GetServerDetails turns a host, port
 * and display name into server details, or into null when the port is not a number.
 */
using Calretec.ExpertEstimation.Shell.UI;
using Calretec.ExpertEstimation.Shell.UI.Models;
using Xunit;
using Yaclp;

namespace Calretec.ExpertEstimation.Shell.Tests
{
    public class CommandLineParserTests
    {
        [Fact]
        public void ShortcutArgumentsGiveTheServerToConnectTo()
        {
            // The switches as DesktopShortcutFactory writes them.
            var args = new[] { "/Uri:\"localhost\"", "/Port:\"5002\"", "/DisplayName:\"Head Office\"" };

            var shellArgs = DefaultParser.ParseOrExitWithUsageMessage<ShellArgs>(args);
            var details = CommandLineParser.GetServerDetails(shellArgs.Executable, shellArgs.Uri, shellArgs.Port, shellArgs.DisplayName);

            // The host "localhost" and the port "5002" combine into a net.tcp URI.
            Assert.Equal("net.tcp://localhost:5002", details.ServerUri);
            Assert.Equal("Head Office", details.DisplayName);
            // No executable switch was given, so no client path is set.
            Assert.Null(details.ClientPath);
        }

        [Fact]
        public void AnInvalidPortLeavesTheChoiceToTheServerSelector()
        {
            // "http" is not a port number, so the result is null rather than an exception.
            Assert.Null(CommandLineParser.GetServerDetails(null, "localhost", "http", "Head Office"));
        }
    }
}
