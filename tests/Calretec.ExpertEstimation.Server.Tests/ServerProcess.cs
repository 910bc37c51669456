using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Xml.Linq;

namespace Calretec.ExpertEstimation.Server.Tests
{
    /// <summary>
    /// Runs a copy of the server program, as the README starts it ("--script"), in its own folder
    /// with its data in a temporary folder. The interactive mode wants a terminal, so it runs under
    /// script(1); Stop sends Q. Test projects run side by side, so each gives its copy its own
    /// ports (the backup and import tests link this file).
    /// </summary>
    internal sealed class ServerProcess : IDisposable
    {
        private readonly string _folder;
        private Process _process;
        private readonly StringBuilder _output = new StringBuilder();

        public ServerProcess(int port = 5001, int webPort = 1234)
        {
            BaseAddress = $"net.tcp://localhost:{port}/";
            _folder = Path.Combine(Path.GetTempPath(), "ee-server-" + Guid.NewGuid().ToString("N"));
            var programFolder = AppDomain.CurrentDomain.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar);
            foreach (var file in Directory.GetFiles(programFolder, "*", SearchOption.AllDirectories))
            {
                var target = Path.Combine(_folder, "program", file.Substring(programFolder.Length + 1));
                Directory.CreateDirectory(Path.GetDirectoryName(target));
                File.Copy(file, target);
            }

            // The data goes beside the program copy, not two levels above it.
            var config = XDocument.Load(ConfigPath);
            var settings = new[]
            {
                ("CustomisedBaseFolderPath", Path.Combine(_folder, "data")), ("BaseAddress", BaseAddress),
                ("BaseWebUrl", $"http://localhost:{webPort}/"), ("BaseHttpsWebUrl", $"https://localhost:{webPort + 2}/"),
            };
            foreach (var (key, value) in settings)
            {
                config.Root.Element("appSettings").Elements("add").Single(e => (string)e.Attribute("key") == key)
                    .SetAttributeValue("value", value);
            }
            config.Save(ConfigPath);
        }

        public string BaseAddress { get; }

        private string ProgramFolder => Path.Combine(_folder, "program");

        public string ProgramPath => Path.Combine(ProgramFolder, "Calretec.ExpertEstimation.Server.exe");

        private string ConfigPath => Path.Combine(ProgramFolder, "Calretec.ExpertEstimation.Server.exe.config");

        public string Output { get { lock (_output) return _output.ToString(); } }

        public string DataFolder => Path.Combine(_folder, "data");

        public void Start(params string[] arguments)
        {
            lock (_output) _output.Clear();
            var command = "mono Calretec.ExpertEstimation.Server.exe " + string.Join(" ", arguments);
            var startInfo = new ProcessStartInfo("script", $"-qfec \"{command}\" /dev/null")
            {
                WorkingDirectory = ProgramFolder,
                UseShellExecute = false,
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
            };
            startInfo.EnvironmentVariables["MONO_IOMAP"] = "all";
            // Mono's WCF holds a pool thread per listening host (about 90) and Mono grows the pool
            // slowly past its minimum, threads per CPU times CPUs: the minimum is kept at 400 or more
            // (on two CPUs, 50 a CPU would leave about ten threads for the calls).
            startInfo.EnvironmentVariables["MONO_THREADS_PER_CPU"] = Math.Max(50, (400 + Environment.ProcessorCount - 1) / Environment.ProcessorCount).ToString();
            _process = Process.Start(startInfo);
            _process.OutputDataReceived += (_, e) => { lock (_output) _output.AppendLine(e.Data); };
            _process.BeginOutputReadLine();
        }

        public bool WaitForOutput(string text, int seconds = 120)
        {
            var deadline = DateTime.UtcNow.AddSeconds(seconds);
            while (DateTime.UtcNow < deadline)
            {
                if (Output.Contains(text)) return true;
                if (_process.HasExited) return Output.Contains(text);
                Thread.Sleep(250);
            }
            return false;
        }

        public int Stop()
        {
            if (!_process.HasExited)
            {
                _process.StandardInput.Write("q");
                _process.StandardInput.Flush();
            }
            if (!_process.WaitForExit(90_000)) _process.Kill();
            _process.WaitForExit();
            return _process.ExitCode;
        }

        public void Dispose()
        {
            if (_process != null && !_process.HasExited)
            {
                Stop();
            }
            try { Directory.Delete(_folder, true); } catch (IOException) { }
        }
    }
}
