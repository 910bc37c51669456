using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Threading;
using System.Xml.Linq;

namespace Calretec.ExpertEstimation.Backup.Tests
{
    /// <summary>
    /// Runs a copy of the server program as the README starts it ("--script", under script(1) for its terminal),
    /// with its data in a temporary folder and its own ports (net.tcp 5101), so it can run beside the server tests.
    /// </summary>
    internal sealed class ServerCopy : IDisposable
    {
        public const int Port = 5101;
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "ee-backup-server-" + Guid.NewGuid().ToString("N"));
        private readonly StringBuilder _output = new StringBuilder();
        private readonly Process _process;

        public ServerCopy()
        {
            var source = AppDomain.CurrentDomain.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar);
            foreach (var file in Directory.GetFiles(source, "*", SearchOption.AllDirectories))
            {
                var target = Path.Combine(_folder, file.Substring(source.Length + 1));
                Directory.CreateDirectory(Path.GetDirectoryName(target));
                File.Copy(file, target);
            }
            var configPath = Path.Combine(_folder, "Calretec.ExpertEstimation.Server.exe.config");
            var settings = new Dictionary<string, string>
            {
                ["BaseAddress"] = $"net.tcp://localhost:{Port}/",
                ["BaseWebUrl"] = "http://localhost:1334/",
                ["BaseHttpsWebUrl"] = "https://localhost:1336/",
                ["CustomisedBaseFolderPath"] = Path.Combine(_folder, "data")
            };
            var config = XDocument.Load(configPath);
            foreach (var add in config.Root.Element("appSettings").Elements("add"))
            {
                if (settings.TryGetValue((string)add.Attribute("key"), out var value)) add.SetAttributeValue("value", value);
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

        public bool WaitUntilStarted()
        {
            var deadline = DateTime.UtcNow.AddMinutes(2);
            while (!Output.Contains("Press Q to exit") && !_process.HasExited && DateTime.UtcNow < deadline) Thread.Sleep(250);
            return Output.Contains("Press Q to exit");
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
