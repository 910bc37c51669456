/*
 * Drives the product selector's command client over the server's named pipe in two ways. One test
 * uses a real server copy whose data folder holds an unfinished-export marker. The other uses a
 * pipe the test opens itself and answers with a stub object. Reporter collects the client's
 * progress messages for the assertions, and the server jobs tests reuse it.
 */
using System.Collections.Generic;
using System.IO;
using System.IO.Pipes;
using System.Threading;
using System.Threading.Tasks;
using Calretec.ExpertEstimation.Server.WindowsService;
using Calretec.ProductSelector.Core.Engine;
using Calretec.ProductSelector.Core.Models;
using StreamJsonRpc;
using Xunit;

namespace Calretec.ExpertEstimation.Server.Tests
{
    public class CommandServerTests
    {
        /// <summary>
        /// Each method adds the message under a lock on the list, so reports arriving on more than
        /// one thread cannot corrupt it. The state and progress values are dropped.
        /// </summary>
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

            // .Result blocks until the check ends. The client's token is set to cancel after 120
            // seconds.
            var passed = client.PreImportCheckAsync().Result;

            Assert.False(passed);
            Assert.Contains("Previous Export failed.", reporter.Messages);
            Assert.Contains("Preimport checks have failed.", reporter.Messages);
        }

        /// <summary>A server that answers the command but never sends the completed progress.</summary>
        public sealed class SilentServer
        {
            /// <summary>
            /// Returns true but sends no completed progress, so the client's wait can end only
            /// through its cancellation token.
            /// </summary>
            public bool PreImportCheckAsync() => true;
        }

        [Fact]
        public void The_product_selector_stops_waiting_for_completion_when_cancelled()
        {
            // The test takes the server end of the pipe under the name the client connects to,
            // allowing one instance in asynchronous byte mode.
            using var pipe = new NamedPipeServerStream(ProductSelectorCommandServer.PipeName, PipeDirection.InOut, 1, PipeTransmissionMode.Byte, PipeOptions.Asynchronous);
            var connected = pipe.WaitForConnectionAsync();
            // Any program stands in for the server process; the test answers on the pipe itself.
            var client = new ProductSelectorCommandClient(new Reporter(), "/bin/true", Serilog.Log.Logger,
                new CancellationTokenSource(5_000).Token);

            var call = client.PreImportCheckAsync();
            connected.Wait();
            using var rpc = JsonRpc.Attach(pipe, new SilentServer());

            // The 60-second delay is only an upper bound. The client's token fires after 5
            // seconds, so the call should finish first and end in the cancelled state.
            Assert.True(Task.WhenAny(call, Task.Delay(60_000)).Result == call, "The client still waits after the cancellation.");
            Assert.True(call.IsCanceled);
        }
    }
}
