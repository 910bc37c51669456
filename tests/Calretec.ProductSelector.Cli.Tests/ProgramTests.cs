/*
 * Drives the command-line program through Program.Main with its console output captured. The
 * static constructor points ProgramData, the desktop folder, the search path and the current
 * directory at a per-run temporary root before any job runs. Since every test installs into the
 * same Shell folder under that root, the tests delete it or uninstall afterwards. MakeZip builds
 * component packages with a manifest, two files and an optional RTF licence agreement, to cover
 * install, reinstall, uninstall and EULA display.
 */
using System;
using System.IO;
using System.Text;
using ICSharpCode.SharpZipLib.Zip;
using Spectre.Console;
using Xunit;

namespace Calretec.ProductSelector.Cli.Tests
{
    /// <summary>
    /// Runs the program's jobs through Program.Main. Installs go to a temporary %ProgramData%, which
    /// must be set before the core's ComponentLocator reads it, so all jobs share one folder.
    /// </summary>
    public class ProgramTests
    {
        /// <summary>
        /// The "N" format gives 32 hex digits with no hyphens, so each test run gets its own root
        /// folder.
        /// </summary>
        private static readonly string Root = Path.Combine(Path.GetTempPath(), "ProductSelectorCliTests", Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Installs of the Shell component land here, in one Shell.&lt;version&gt; subfolder per
        /// version.
        /// </summary>
        private static readonly string ShellFolder = Path.Combine(Root, "ProgramData", "Calretec", "Expert Estimation", "Shell");

        /// <summary>
        /// A static constructor runs before the class is first used, so the variables are in place
        /// before Program reads them.
        /// </summary>
        static ProgramTests()
        {
            Environment.SetEnvironmentVariable("ProgramData", Path.Combine(Root, "ProgramData"));
            Environment.SetEnvironmentVariable("XDG_DESKTOP_DIR", Path.Combine(Root, "Desktop"));
            // The notepad.exe stand-in shows the EULA.
            var hosts = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", "..", "..", "stubs", "WindowsHosts"));
            // The hosts folder is put first on the search path, so its executables are found
            // before any system copies.
            Environment.SetEnvironmentVariable("PATH", hosts + Path.PathSeparator + Environment.GetEnvironmentVariable("PATH"));
            Directory.CreateDirectory(Path.Combine(Root, "cwd"));
            Directory.SetCurrentDirectory(Path.Combine(Root, "cwd"));
        }

        /// <summary>
        /// Swaps in a console with no ANSI codes and no interaction, writing to a StringWriter.
        /// This gives the help and error text as plain strings, and no prompt can wait for input.
        /// The exit code comes from Main itself.
        /// </summary>
        private static (int ExitCode, string Output) Run(params string[] args)
        {
            var output = new StringWriter();
            AnsiConsole.Console = AnsiConsole.Create(new AnsiConsoleSettings
            {
                Ansi = AnsiSupport.No,
                Interactive = InteractionSupport.No,
                Out = new AnsiConsoleOutput(output)
            });
            var exitCode = Program.Main(args);
            return (exitCode, output.ToString());
        }

        /// <summary>
        /// The version and the EULA flag are part of the file name, so packages built by different
        /// tests don't overwrite each other.
        /// </summary>
        private static string MakeZip(string version, bool withEula)
        {
            var path = Path.Combine(Root, $"Shell.{version}.{withEula}.zip");
            // With the using declaration, the zip is disposed when the method ends, so its
            // directory is written before the caller opens the file.
            using var zip = new ZipOutputStream(File.Create(path));
            void Add(string name, string content)
            {
                zip.PutNextEntry(new ZipEntry(name));
                var bytes = Encoding.UTF8.GetBytes(content);
                zip.Write(bytes, 0, bytes.Length);
            }

            // The manifest's version sets the install folder name, for example Shell.1.0.0.0.
            Add("manifest.json", "{\"ProductName\":\"Expert Estimation\",\"ComponentName\":\"Shell\",\"Version\":\"" + version + "\"}");
            Add("Calretec.ExpertEstimation.Shell.UI.exe", "shell");
            Add("Readme.txt", "readme");
            if (withEula)
            {
                // The agreement is RTF. The EULA test expects its text with the markup removed and
                // the \par break turned into a newline.
                Add("Content/LicenceAgreement.rtf", @"{\rtf1\ansi{\fonttbl\f0 Arial;}\f0\pard END USER LICENCE AGREEMENT\par You agree to the {\b terms}.\par}");
            }

            return path;
        }

        [Fact]
        public void NoArgumentsPrintsReadableHelp()
        {
            var (exitCode, output) = Run();

            // Running with no arguments gives exit code 1 along with the option help.
            Assert.Equal(1, exitCode);
            Assert.Contains("-i, --install          Install the component using the specified zip file.", output);
        }

        [Fact]
        public void SilentInstallExtractsComponentIntoVersionFolder()
        {
            try
            {
                var (exitCode, _) = Run("--install", MakeZip("1.0.0.0", true), "--agree-eula", "--silent");

                Assert.Equal(0, exitCode);
                Assert.True(File.Exists(Path.Combine(ShellFolder, "Shell.1.0.0.0", "Calretec.ExpertEstimation.Shell.UI.exe")));
                Assert.True(File.Exists(Path.Combine(ShellFolder, "Shell.1.0.0.0", "Readme.txt")));
            }
            finally
            {
                // Deleting the shared Shell folder leaves no installed version for the next test.
                Directory.Delete(ShellFolder, true);
            }
        }

        [Fact]
        public void InstallingTheInstalledVersionAgainIsRefused()
        {
            var zip = MakeZip("3.0.0.0", true);
            try
            {
                Run("--install", zip, "--agree-eula", "--silent");

                var (exitCode, output) = Run("--install", zip, "--agree-eula", "--silent");

                Assert.Equal(1, exitCode);
                Assert.Contains("New version is the same as the installed version 3.0.0.0.", output);
            }
            finally
            {
                Directory.Delete(ShellFolder, true);
            }
        }

        [Fact]
        public void SilentUninstallRemovesShellAndKeepsBackup()
        {
            // No cleanup is needed here, because the uninstall removes the version folder.
            Run("--install", MakeZip("2.0.0.0", true), "--agree-eula", "--silent");

            var (exitCode, _) = Run("--uninstall", "-c", "Shell", "--silent");

            Assert.Equal(0, exitCode);
            Assert.False(Directory.Exists(Path.Combine(ShellFolder, "Shell.2.0.0.0")));
            // The uninstalled files are kept under a Backup tree in the same product and component
            // layout.
            Assert.True(File.Exists(Path.Combine(Root, "ProgramData", "Calretec", "Backup", "Expert Estimation", "Shell", "Shell.2.0.0.0", "Readme.txt")));
        }

        [Fact]
        public void ShowEulaWritesTheAgreementTextForNotepad()
        {
            var (exitCode, _) = Run("--show-eula", MakeZip("1.0.0.0", true), "--silent");

            Assert.Equal(0, exitCode);
            // The plain agreement text is written to a fixed file in the temporary folder.
            Assert.Equal("END USER LICENCE AGREEMENT\nYou agree to the terms.", File.ReadAllText(Path.Combine(Path.GetTempPath(), "CalretecExpertEstimationEULA.txt")));
        }

        [Fact]
        public void ShowEulaOfZipWithoutEulaIsRefused()
        {
            var (exitCode, output) = Run("--show-eula", MakeZip("1.0.0.0", false), "--silent");

            Assert.Equal(1, exitCode);
            Assert.Contains("Zip does not contain EULA.", output);
        }

        [Fact]
        public void SilentInstallWithoutAgreeEulaIsRefused()
        {
            var (exitCode, output) = Run("--install", MakeZip("1.0.0.0", true), "--silent");

            Assert.Equal(1, exitCode);
            Assert.Contains("Licence Agreement (EULA) must be agreed", output);
            // A refused install creates no Shell folder at all.
            Assert.False(Directory.Exists(ShellFolder));
        }
    }
}
