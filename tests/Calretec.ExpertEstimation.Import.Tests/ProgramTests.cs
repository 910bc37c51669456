/*
 * Drives the import program's Main directly. The tests cover argument checks, a feature warning
 * that stops the run, and full imports into a server process started for the test, checked through
 * its WCF query services. Each test gets its own temporary folder, where WriteLegacyProject writes
 * a small legacy project through WriteTable. Standard error is redirected so the program's
 * messages can be read, and for imports standard output is redirected too, to read the printed
 * project id. The constructor sets up the folder and the redirection, and Dispose undoes both.
 */
using System;
using System.IO;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Text;
using Calretec.ExpertEstimation.Dtos.CostSchedules.Query;
using Calretec.ExpertEstimation.Enums.Import;
using Calretec.ExpertEstimation.WebServices;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Calretec.ExpertEstimation.WebServices.Contracts.WebServices.Requests;
using Calretec.ExpertEstimation.WebServices.Contracts.WebServices.Responses;
using Calretec.ExpertEstimation.Server.Tests;
using Xunit;

namespace Calretec.ExpertEstimation.Import.Tests
{
    /// <summary>
    /// Runs the import program on a legacy project written as dBase tables with FoxPro memo files.
    /// </summary>
    public class ProgramTests : IDisposable
    {
        /// <summary>
        /// Single-byte Latin-1 keeps each padded character to one byte, so a record's bytes match
        /// the record length written to the header.
        /// </summary>
        private static readonly Encoding Latin1 = Encoding.GetEncoding(28591);
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "ee-import-" + Guid.NewGuid().ToString("N"));
        private readonly StringWriter _errors = new StringWriter();
        private readonly TextWriter _originalErrors = Console.Error;

        public ProgramTests()
        {
            Directory.CreateDirectory(_dir);
            // Everything Main writes to standard error lands in _errors until Dispose restores the
            // original writer.
            Console.SetError(_errors);
        }

        public void Dispose()
        {
            Console.SetError(_originalErrors);
            // The recursive delete removes every table and memo file the test wrote.
            Directory.Delete(_dir, true);
        }

        [Fact]
        public void ThreeArgumentsAreRefused()
        {
            // The project file does not exist; it is the argument count alone that is refused.
            var code = Program.Main(new[] { "Job.EE3", Guid.NewGuid().ToString(), "net.tcp://localhost:5001/" });

            Assert.Equal(1, code);
            Assert.Contains("Four arguments must be provided", _errors.ToString());
        }

        [Fact]
        public void FeatureWarningAbortsWhenWarningsAreNotIgnored()
        {
            var eeFile = WriteLegacyProject("Job");

            // The fourth argument, False, keeps warnings fatal; the carbon value written for the
            // labour resource raises the warning.
            var code = Program.Main(new[] { eeFile, Guid.NewGuid().ToString(), "net.tcp://localhost:5001/", "False" });

            Assert.Equal((int)ReturnCode.FeatureWarnings, code);
            Assert.Contains("Carbon analysis", _errors.ToString());
        }

        [Fact]
        public void ImportedProjectArrivesOnTheServer()
        {
            // A real server process: the test waits for its prompt before importing, and the
            // server's captured output goes into each failure message.
            using var server = new ServerProcess(5201, 1434);
            server.Start("--script");
            Assert.True(server.WaitForOutput("Press Q to exit"), server.Output);
            var output = new StringWriter();
            var originalOutput = Console.Out;
            // Main prints the new project's id on standard output, which is read back below.
            Console.SetOut(output);
            int code;
            try
            {
                // Guid.Empty is the server's root folder; the carbon warning is ignored.
                code = Program.Main(new[] { WriteLegacyProject("Job"), Guid.Empty.ToString(), server.BaseAddress, "True" });
            }
            finally
            {
                Console.SetOut(originalOutput);
            }

            Assert.True(code == 0, _errors.ToString() + server.Output);
            // The id is on the first output line; Trim drops the carriage return that a Windows
            // line ending leaves after splitting on '\n'.
            var projectId = Guid.Parse(output.ToString().Split('\n')[0].Trim());
            var projects = Call<IProjectManagementQueryService, GetProjectsResponse>(server.BaseAddress + "ProjectManagementQuery", TransferMode.Buffered,
                s => s.GetProjects(new GetProjectsRequest()));
            // Bridge is WriteLegacyProject's default title, written to the TEN_TITLE column.
            Assert.Contains(projects.ProjectMetadata, p => p.Id == projectId && p.Name == "Bridge");
            var items = Call<IDirectCostScheduleQueryService, GetScheduleItemCountForProjectResponse>(server.BaseAddress + "DirectCostScheduleQuery", TransferMode.Streamed,
                s => s.GetScheduleItemCountForProject(new GetScheduleItemCountForProjectRequest { ProjectId = projectId }));
            // The default project writes exactly one schedule row.
            Assert.Equal(1, items.ScheduleItemCount);
        }

        /// <summary>
        /// Two legacy projects imported one after the other (as the client does, one import program
        /// run each): each project's schedule, asked for by the open project, holds its own lines.
        /// </summary>
        [Fact]
        public void TwoImportsInARowKeepTheirOwnLines()
        {
            using var server = new ServerProcess(5201, 1434);
            server.Start("--script");
            Assert.True(server.WaitForOutput("Press Q to exit"), server.Output);
            // Three rows for Harbour Road and two for Quarry Lane, so a mix-up between the
            // projects shows in the counts.
            var harbourRoad = Import(server, WriteLegacyProject("Harbour", "Harbour Road", new[] { "1", "", "1.1", "m2", "A1" }, new[] { "2", "", "1.2", "m3", "A2" }, new[] { "3", "", "1.3", "m", "A3" }));
            var quarryLane = Import(server, WriteLegacyProject("Quarry", "Quarry Lane", new[] { "1", "", "2.1", "m2", "B1" }, new[] { "2", "", "2.2", "m3", "B2" }));

            // Harbour Road is asked for again after Quarry Lane, so each answer must be for its
            // own project and not the one asked just before.
            foreach (var (projectId, lines) in new[] { (harbourRoad, 3), (quarryLane, 2), (harbourRoad, 3) })
            {
                var schedule = Call<IDirectCostScheduleQueryService, GetDirectCostScheduleResponse>(server.BaseAddress + "DirectCostScheduleQuery", TransferMode.Streamed,
                    s => s.GetDirectCostSchedule(new GetDirectCostScheduleRequest()), projectId);
                Assert.Equal(lines, schedule.DirectCostScheduleAggregate.Items.Count);
            }
        }

        /// <summary>
        /// Runs Main against the server, requires exit code 0, and returns the project id it
        /// prints.
        /// </summary>
        private Guid Import(ServerProcess server, string eeFile)
        {
            var output = new StringWriter();
            var originalOutput = Console.Out;
            Console.SetOut(output);
            int code;
            try
            {
                code = Program.Main(new[] { eeFile, Guid.Empty.ToString(), server.BaseAddress, "True" });
            }
            finally
            {
                Console.SetOut(originalOutput);
            }

            Assert.True(code == 0, _errors.ToString() + server.Output);
            return Guid.Parse(output.ToString().Split('\n')[0].Trim());
        }

        /// <summary>
        /// Builds a one-off channel factory for a single call, with the binding made for the given
        /// transfer mode and the proto formatting applied to its endpoint.
        /// </summary>
        private static TResponse Call<TService, TResponse>(string address, TransferMode mode, Func<TService, TResponse> call, Guid? currentProject = null)
        {
            var factory = new ChannelFactory<TService>(BindingFactory.Create(mode), new EndpointAddress(address));
            ProtoOperationFormatting.Apply(factory.Endpoint);
            try
            {
                var channel = factory.CreateChannel();
                using (new OperationContextScope((IContextChannel)channel))
                {
                    // The open project goes in the context header, as the client sends it.
                    if (currentProject.HasValue)
                        OperationContext.Current.OutgoingMessageHeaders.Add(MessageHeader.CreateHeader(Headers.CurrentProject, Headers.Namespace, currentProject));
                    return call(channel);
                }
            }
            finally
            {
                // Abort tears the factory down at once, also after a failed call.
                factory.Abort();
            }
        }

        /// <summary>
        /// The six tables beside Job.EE3: twelve settings rows, one labour resource with a carbon
        /// value (the carbon analysis feature), the given schedule items (one by default) and one cost code.
        /// </summary>
        private string WriteLegacyProject(string name, string title = "Bridge", params string[][] scheduleRows)
        {
            var root = Path.Combine(_dir, name);
            // Twelve identical settings rows carry the title; the memo column stays blank.
            WriteTable(root + ".EE3", new[] { ("TEN_TITLE", 'C', 20, 0), ("OPEN_MSG", 'M', 10, 0), ("CURRENCY", 'C', 3, 0) },
                Enumerable.Repeat(new[] { title, "", "AUD" }, 12).ToArray());
            // Only the L resource has a nonzero CARBON_CR, the value behind the carbon analysis
            // warning.
            WriteTable(root + "RS3.RES", new[] { ("RES_TYPE", 'C', 1, 0), ("RES_NAME", 'C', 20, 0), ("CARBON_CR", 'N', 10, 2), ("RES_CALC", 'M', 10, 0),
                    ("RES_UNIT", 'C', 5, 0), ("SORT2", 'C', 5, 0), ("SORT_CODE", 'C', 5, 0), ("CURRENCY", 'C', 3, 0) },
                new[] { "L", "Carpenter", "1.50", "", "hr", "", "", "AUD" },
                new[] { "M", "Timber", "0.00", "", "m3", "", "", "AUD" });
            // Rows follow the column order LINE_NO, DESCRIPT, ITEM_NO, UNIT, UNIQUE_ID; when none
            // are given, one default row is written.
            WriteTable(root + "SC3.SCH", new[] { ("LINE_NO", 'C', 10, 0), ("DESCRIPT", 'M', 10, 0), ("ITEM_NO", 'C', 5, 0), ("UNIT", 'C', 5, 0), ("UNIQUE_ID", 'C', 5, 0) },
                scheduleRows.Length > 0 ? scheduleRows : new[] { new[] { "1", "", "1.1", "m2", "A1" } });
            // The activity and component tables have columns but no records.
            WriteTable(root + "CF3.ACT", new[] { ("ACT_NAME", 'C', 20, 0), ("ACTIVITY", 'M', 10, 0) });
            WriteTable(root + "CC3.CDE", new[] { ("C_CODE", 'C', 10, 0), ("C_DESC", 'M', 10, 0) }, new[] { "100", "" });
            WriteTable(root + "CM3.CMP", new[] { ("CMP_TYPE", 'N', 2, 0), ("CMP_DATA", 'M', 10, 0) });
            return root + ".EE3";
        }

        // FoxPro table (32-byte header, 32-byte field descriptors, 0x0D, records, 0x1A) with an
        // empty memo file (512-byte header) beside it. Memo fields stay blank.
        private static void WriteTable(string path, (string name, char type, int len, int dec)[] fields, params string[][] records)
        {
            // The header is 32 bytes, plus 32 per field, plus the 0x0D terminator; a record is one
            // flag byte plus the field widths. For the schedule table: 32 + 5 × 32 + 1 = 193 and 1
            // + 10 + 10 + 5 + 5 + 5 = 36.
            int headerLen = 32 + 32 * fields.Length + 1, recLen = 1 + fields.Sum(f => f.len);
            // The extra final byte holds the 0x1A end-of-file marker.
            var b = new byte[headerLen + recLen * records.Length + 1];
            b[0] = 0xF5; b[1] = 120; b[2] = 1; b[3] = 1;
            // The record count is a 32-bit value at offset 4; the header and record lengths follow
            // as 16-bit values at offsets 8 and 10.
            BitConverter.GetBytes(records.Length).CopyTo(b, 4);
            BitConverter.GetBytes((ushort)headerLen).CopyTo(b, 8);
            BitConverter.GetBytes((ushort)recLen).CopyTo(b, 10);
            for (int i = 0; i < fields.Length; i++)
            {
                // Descriptor i starts at 32 + 32i: the name begins at byte 0 (every name here fits
                // in 10 ASCII bytes), the type is at 11, the width at 16 and the decimals at 17.
                int o = 32 + 32 * i;
                Encoding.ASCII.GetBytes(fields[i].name).CopyTo(b, o);
                b[o + 11] = (byte)fields[i].type;
                b[o + 16] = (byte)fields[i].len;
                b[o + 17] = (byte)fields[i].dec;
            }
            // The terminator is the last header byte, so records begin exactly at headerLen.
            b[headerLen - 1] = 0x0D;
            for (int r = 0; r < records.Length; r++)
            {
                // Each record opens with a space as its not-deleted flag; numeric values are
                // right-aligned and others left-aligned, so "1.50" in CARBON_CR becomes six spaces
                // then 1.50. Padding never shortens a value, so every value must fit its width and
                // each row needs one value per field.
                var record = " " + string.Concat(fields.Select((f, i) => f.type == 'N'
                    ? records[r][i].PadLeft(f.len)
                    : records[r][i].PadRight(f.len)));
                // Record r starts at headerLen + r × recLen.
                Latin1.GetBytes(record).CopyTo(b, headerLen + r * recLen);
            }
            b[b.Length - 1] = 0x1A;
            File.WriteAllBytes(path, b);

            // The memo file is named by swapping the table's extension, e.g. JobRS3.RES gives
            // JobRS3.FPT; its 512-byte header is all it holds, matching the blank memo fields.
            var memo = new byte[512];
            memo[3] = 8; // next free block: 512 / 64
            memo[7] = 64; // block size
            File.WriteAllBytes(Path.ChangeExtension(path, ".FPT"), memo);
        }
    }
}
