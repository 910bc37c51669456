/*
 * Runs a full server copy to check its web API, scheduled backups, client package checksums,
 * export and product selector import, plus the API documentation metadata. Send is the shared HTTP
 * helper: it asserts the expected status and returns the body. IsRunning scans the /proc command
 * lines to see whether a program is still alive. The long test drives one ServerProcess through
 * three runs in order (interactive, export, then interactive again after the pipe import), so each
 * stage works on the data the previous one left.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using Calretec.ExpertEstimation.APIv2Models.RequestModels;
using Calretec.ExpertEstimation.Server.WebSites.NancyModules.APIv2.Metadata;
using Calretec.ExpertEstimation.Shell.Contracts;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Calretec.ExpertEstimation.WebServices.Contracts.WebServices.Requests;
using Calretec.ExpertEstimation.WebServices.Contracts.WebServices.Responses;
using Calretec.ExpertEstimation.WebServices.ProjectManagement;
using Calretec.Nancy.Metadata.Swagger.Fluent;
using Calretec.ProductSelector.Core.Engine;
using Newtonsoft.Json.Linq;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Crypto.Encodings;
using Org.BouncyCastle.Crypto.Engines;
using Org.BouncyCastle.OpenSsl;
using Xunit;

namespace Calretec.ExpertEstimation.Server.Tests
{
    /// <summary>
    /// Tests in the "Server ports" collection run one after another, since the server copies bind
    /// the same fixed ports.
    /// </summary>
    [Collection("Server ports")]
    public class ServerJobsTests
    {
        private const string Web = "http://localhost:1234/";

        /// <summary>
        /// If the status differs, the assertion message carries the status and body, so a failed
        /// step shows the server's reply. A null json sends no body.
        /// </summary>
        private static string Send(HttpClient client, HttpMethod method, string path, string json, HttpStatusCode expected)
        {
            var request = new HttpRequestMessage(method, Web + path);
            if (json != null) request.Content = new StringContent(json, Encoding.UTF8, "application/json");
            var response = client.SendAsync(request).Result;
            var body = response.Content.ReadAsStringAsync().Result;
            Assert.True(expected == response.StatusCode, response.StatusCode + " " + body);
            return body;
        }

        /// <summary>
        /// Any entry that cannot be read, such as a process that exited mid-scan or a folder
        /// without cmdline, counts as not matching.
        /// </summary>
        private static bool IsRunning(string program) => Directory.GetDirectories("/proc").Any(folder =>
        {
            try { return File.ReadAllText(Path.Combine(folder, "cmdline")).Contains(program); }
            catch (Exception) { return false; }
        });

        [Fact]
        public void The_api_documentation_gives_request_model_parameters_their_swagger_types()
        {
            // Builds parameter metadata from the request model's properties and indexes it by
            // name, so each assertion checks one property's type and format.
            var parameters = new SwaggerEndpointInfo("Projects").CreateRequestParameterMetaData<ProjectsRequestModel>().RequestParameters.ToDictionary(p => p.Name);

            // A string maps to type string with no format, a date to string with date-time, and
            // the total to number with double.
            Assert.Equal(("string", null), (parameters["Name"].Type, parameters["Name"].Format));
            Assert.Equal(("string", "date-time"), (parameters["CreatedDate"].Type, parameters["CreatedDate"].Format));
            Assert.Equal(("number", "double"), (parameters["ProjectTotal"].Type, parameters["ProjectTotal"].Format));
        }

        [Fact]
        public void Projects_are_served_by_the_web_api_backed_up_on_schedule_exported_and_imported_through_the_product_selector_pipe()
        {
            using var server = new ServerProcess();
            using var client = new HttpClient();
            var backups = Path.Combine(server.DataFolder, "Backups");
            // The test waits for the interactive mode's prompt line before sending any request.
            server.Start("--script");
            Assert.True(server.WaitForOutput("Press Q to exit"), server.Output);

            // The admin site sets a backup every 0.001 h and gives a group its API key.
            Send(client, HttpMethod.Post, "api/backupOptions",
                "{\"BackupPath\":\"" + backups + "\",\"EnablePeriodicBackup\":true,\"BackupPeriod\":0.001}", HttpStatusCode.OK);
            // A random hex key, so the check on the group list can match only this group.
            var apiKey = Guid.NewGuid().ToString("N");
            Send(client, HttpMethod.Post, "api/group", "{\"Name\":\"Reports\",\"ApiKey\":\"" + apiKey + "\"}", HttpStatusCode.OK);
            Assert.Contains(apiKey, Send(client, HttpMethod.Get, "api/groups", null, HttpStatusCode.OK));
            // Both projects are created through the ProjectManagementCommand service call rather
            // than over HTTP.
            foreach (var name in new[] { "Bridge", "Tunnel" })
                ServerTests.Call<IProjectManagementCommandService, CreateNewProjectResponse>("ProjectManagementCommand",
                    s => s.CreateNewProject(new CreateNewProjectRequest { ProjectDto = new CreateProjectDto { ProjectName = name } }));
            var projectsList = JObject.Parse(Send(client, HttpMethod.Get, "api/projects", null, HttpStatusCode.OK));
            // The projects list is a tree: a Folder at the root, with the projects among its
            // descendants' children.
            Assert.Equal("Folder", (string)projectsList.SelectToken("projectsList.type"));
            Assert.Equal("Project", (string)projectsList.SelectToken("$..children[?(@.label == 'Bridge')].type"));

            // No key header is set yet, so the v2 API refuses the request.
            Assert.Contains("Access denied", Send(client, HttpMethod.Get, "apiv2/projects", null, HttpStatusCode.Unauthorized));
            client.DefaultRequestHeaders.Add("X-Api-Key", apiKey);
            Assert.Contains("\"name\":\"Bridge\"", Send(client, HttpMethod.Get, "apiv2/projects", null, HttpStatusCode.OK));
            // With API keys turned off in the server options the key is refused.
            var options = JObject.Parse(Send(client, HttpMethod.Get, "api/options", null, HttpStatusCode.OK));
            options["apiKeysEnabled"] = false;
            Send(client, HttpMethod.Post, "api/options", options.ToString(), HttpStatusCode.OK);
            Assert.Contains("Access denied", Send(client, HttpMethod.Get, "apiv2/projects", null, HttpStatusCode.Unauthorized));
            options["apiKeysEnabled"] = true;
            Send(client, HttpMethod.Post, "api/options", options.ToString(), HttpStatusCode.OK);

            // A Windows sign-in cannot succeed off Windows: refused, as a failed logon is.
            var key = (AsymmetricKeyParameter)new PemReader(new StringReader(Send(client, HttpMethod.Get, "api/auth/get-public-key", null, HttpStatusCode.OK))).ReadObject();
            var rsa = new Pkcs1Encoding(new RsaEngine());
            rsa.Init(true, key);
            var password = Encoding.UTF8.GetBytes("secret");
            Send(client, HttpMethod.Post, "api/auth/manual-login", "{\"Username\":\"someone\",\"Domain\":\"" + Environment.MachineName +
                "\",\"Password\":\"" + Convert.ToBase64String(rsa.ProcessBlock(password, 0, password.Length)) + "\"}", HttpStatusCode.Unauthorized);

            // Polls up to 60 times at half-second steps, about 30 seconds, for the first Bridge
            // backup file.
            for (var i = 0; i < 60 && !(Directory.Exists(backups) && Directory.GetFiles(backups, "Bridge-*.ee4").Any()); i++) Thread.Sleep(500);
            Assert.NotEmpty(Directory.GetFiles(backups, "Bridge-*.ee4"));

            // The shell downloads the client package and checks each top-level file's MD5 against the
            // heartbeat's text turned back into bytes, as its server selector does.
            using (var zip = new ZipArchive(client.GetStreamAsync(Web + "download/client").Result))
            {
                // Each checksum is a string holding one character per hash byte. ISO-8859-1 maps
                // each character from 0 to 255 back to one byte, giving the 16 MD5 bytes.
                var beat = JObject.Parse(ServerTests.Call<IHeartbeatService, string>("Heartbeat", s => s.Beat()));
                // An entry whose FullName equals its Name has no folder part, so only files at the
                // archive root are checked.
                foreach (var entry in zip.Entries.Where(e => e.FullName == e.Name))
                    using (var file = entry.Open())
                        Assert.Equal(MD5.Create().ComputeHash(file),
                            Encoding.GetEncoding("ISO-8859-1").GetBytes((string)beat["ClientFileCheckSumsByFileName"][entry.Name]));
            }
            // Stop sends Q and returns the exit code; 0 shows the run shut down cleanly.
            Assert.Equal(0, server.Stop());

            // The export run writes the project, security, folder and chat files to Exports. Stop
            // then waits for it and returns its exit code.
            server.Start("--export");
            Assert.Equal(0, server.Stop());
            var exports = Path.Combine(server.DataFolder, "Exports");
            foreach (var file in new[] { "Bridge.ee4", "ServerSecurityConfiguration.adf", "ProjectFolders.adf", "ChatExport.eedf" })
                Assert.True(File.Exists(Path.Combine(exports, file)), file + server.Output);

            // The product selector imports through the server's pipe: the databases are archived and
            // the exports read back.
            var reporter = new CommandServerTests.Reporter();
            // The client gets the program path of the server copy it talks to over the pipe. Its
            // token bounds the whole import at 300 seconds.
            var importer = new ProductSelectorCommandClient(reporter, server.ProgramPath, Serilog.Log.Logger, new CancellationTokenSource(300_000).Token);
            Assert.True(importer.ImportAsync().Result, string.Join("\n", reporter.Messages));
            Assert.Equal(0, importer.FailedCount);
            // That server copy closes its stores and exits on its own once the pipe is done.
            for (var i = 0; i < 120 && IsRunning(server.ProgramPath); i++) Thread.Sleep(500);

            // The wait above, at most 120 half-second polls (about a minute), lets the pipe copy
            // exit before a new interactive run opens the same data.
            server.Start("--script");
            Assert.True(server.WaitForOutput("Press Q to exit"), server.Output);
            // The client still sends the API key. Both projects being listed shows the archive,
            // export and import round trip kept them.
            var projects = Send(client, HttpMethod.Get, "apiv2/projects", null, HttpStatusCode.OK);
            Assert.Contains("\"name\":\"Bridge\"", projects);
            Assert.Contains("\"name\":\"Tunnel\"", projects);
        }
    }
}
