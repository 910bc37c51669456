using System.Collections.Generic;
using System.IO;
using System.Threading;
using Calretec.ProductSelector.Core.Engine;
using Calretec.ProductSelector.Core.Models;
using Xunit;

namespace Calretec.ExpertEstimation.Server.Tests
{
    public class CommandServerTests
    {
        internal sealed class Reporter : IProgressReporter
        {
            public List<string> Messages { get; } = new List<string>();

            public void Report(string message, LogEntryState state, int? progress = default) { lock (Messages) Messages.Add(message); }

            public void ReportWithoutProgress(string message, LogEntryState state) { lock (Messages) Messages.Add(message); }
        }

        [Fact]
        public void The_product_selector_pre_import_check_over_the_pipe_fails_after_an_unfinished_export()
        {
            using var server = new ServerProcess();
            // The marker an export leaves until it completes.
            Directory.CreateDirectory(Path.Combine(server.DataFolder, "Exports"));
            File.WriteAllText(Path.Combine(server.DataFolder, "Exports", "evf.dat"), "");
            var reporter = new Reporter();
            var client = new ProductSelectorCommandClient(reporter, server.ProgramPath, Serilog.Log.Logger,
                new CancellationTokenSource(120_000).Token);

            var passed = client.PreImportCheckAsync().Result;

            Assert.False(passed);
            Assert.Contains("Previous Export failed.", reporter.Messages);
            Assert.Contains("Preimport checks have failed.", reporter.Messages);
        }
    }
}
