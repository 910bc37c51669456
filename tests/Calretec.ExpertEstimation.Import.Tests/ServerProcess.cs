using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Xml.Linq;

namespace Calretec.ExpertEstimation.Import.Tests
{
    /// <summary>
    /// Runs a copy of the server program (as tests/Calretec.ExpertEstimation.Server.Tests does) with
    /// its data in a temporary folder and on its own ports, under script(1) for the terminal it
    /// wants; Dispose sends Q.
    /// </summary>
    internal sealed class ServerProcess : IDisposable
    {
        public const string BaseAddress = "net.tcp://localhost:5201/";
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "ee-import-server-" + Guid.NewGuid().ToString("N"));
        private readonly StringBuilder _output = new StringBuilder();
        private readonly Process _process;

        public ServerProcess()
        {
            var programFolder = AppDomain.CurrentDomain.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar);
            foreach (var file in Directory.GetFiles(programFolder, "*", SearchOption.AllDirectories))
            {
                var target = Path.Combine(_folder, file.Substring(programFolder.Length + 1));
                Directory.CreateDirectory(Path.GetDirectoryName(target));
                File.Copy(file, target);
            }

            var configPath = Path.Combine(_folder, "Calretec.ExpertEstimation.Server.exe.config");
            var config = XDocument.Load(configPath);
            var settings = new[]
            {
                ("CustomisedBaseFolderPath", Path.Combine(_folder, "data")), ("BaseAddress", BaseAddress),
                ("BaseWebUrl", "http://localhost:1434/"), ("BaseHttpsWebUrl", "https://localhost:1436/"),
            };
            foreach (var (key, value) in settings)
            {
                config.Root.Element("appSettings").Elements("add").Single(e => (string)e.Attribute("key") == key)
                    .SetAttributeValue("value", value);
            }
            config.Save(configPath);

            var startInfo = new ProcessStartInfo("script", "-qfec \"mono Calretec.ExpertEstimation.Server.exe --script\" /dev/null")
            {
                WorkingDirectory = _folder,
                UseShellExecute = false,
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
            };
            startInfo.EnvironmentVariables["MONO_IOMAP"] = "all";
            _process = Process.Start(startInfo);
            _process.OutputDataReceived += (_, e) => { lock (_output) _output.AppendLine(e.Data); };
            _process.BeginOutputReadLine();
        }

        public string Output { get { lock (_output) return _output.ToString(); } }

        public bool WaitForOutput(string text)
        {
            var deadline = DateTime.UtcNow.AddSeconds(120);
            while (DateTime.UtcNow < deadline && !_process.HasExited && !Output.Contains(text))
            {
                Thread.Sleep(250);
            }
            return Output.Contains(text);
        }

        public void Dispose()
        {
            if (!_process.HasExited)
            {
                _process.StandardInput.Write("q");
                _process.StandardInput.Flush();
                if (!_process.WaitForExit(90_000)) _process.Kill();
            }
            try { Directory.Delete(_folder, true); } catch (IOException) { }
        }
    }
}
