using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using Calretec.ExpertEstimation.Shell.Contracts;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Calretec.ExpertEstimation.WebServices.Contracts.WebServices.Requests;
using Calretec.ExpertEstimation.WebServices.Contracts.WebServices.Responses;
using Calretec.ExpertEstimation.WebServices.ProjectManagement;
using Newtonsoft.Json.Linq;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Crypto.Encodings;
using Org.BouncyCastle.Crypto.Engines;
using Org.BouncyCastle.OpenSsl;
using Xunit;

namespace Calretec.ExpertEstimation.Server.Tests
{
    [Collection("Server ports")]
    public class ServerJobsTests
    {
        private const string Web = "http://localhost:1234/";

        private static string Send(HttpClient client, HttpMethod method, string path, string json, HttpStatusCode expected)
        {
            var request = new HttpRequestMessage(method, Web + path);
            if (json != null) request.Content = new StringContent(json, Encoding.UTF8, "application/json");
            var response = client.SendAsync(request).Result;
            var body = response.Content.ReadAsStringAsync().Result;
            Assert.True(expected == response.StatusCode, response.StatusCode + " " + body);
            return body;
        }

        [Fact]
        public void A_project_is_served_by_the_web_api_backed_up_on_schedule_exported_and_imported_into_an_empty_store()
        {
            using var server = new ServerProcess();
            using var client = new HttpClient();
            var backups = Path.Combine(server.DataFolder, "Backups");
            server.Start("--script");
            Assert.True(server.WaitForOutput("Press Q to exit"), server.Output);

            // The admin site sets a backup every 0.001 h and gives a group its API key.
            Send(client, HttpMethod.Post, "api/backupOptions",
                "{\"BackupPath\":\"" + backups + "\",\"EnablePeriodicBackup\":true,\"BackupPeriod\":0.001}", HttpStatusCode.OK);
            var apiKey = Guid.NewGuid().ToString("N");
            Send(client, HttpMethod.Post, "api/group", "{\"Name\":\"Reports\",\"ApiKey\":\"" + apiKey + "\"}", HttpStatusCode.OK);
            Assert.Contains(apiKey, Send(client, HttpMethod.Get, "api/groups", null, HttpStatusCode.OK));
            ServerTests.Call<IProjectManagementCommandService, CreateNewProjectResponse>("ProjectManagementCommand",
                s => s.CreateNewProject(new CreateNewProjectRequest { ProjectDto = new CreateProjectDto { ProjectName = "Bridge" } }));

            Assert.Contains("Access denied", Send(client, HttpMethod.Get, "apiv2/projects", null, HttpStatusCode.Unauthorized));
            client.DefaultRequestHeaders.Add("X-Api-Key", apiKey);
            Assert.Contains("\"name\":\"Bridge\"", Send(client, HttpMethod.Get, "apiv2/projects", null, HttpStatusCode.OK));

            // A Windows sign-in cannot succeed off Windows: refused, as a failed logon is.
            var key = (AsymmetricKeyParameter)new PemReader(new StringReader(Send(client, HttpMethod.Get, "api/auth/get-public-key", null, HttpStatusCode.OK))).ReadObject();
            var rsa = new Pkcs1Encoding(new RsaEngine());
            rsa.Init(true, key);
            var password = Encoding.UTF8.GetBytes("secret");
            Send(client, HttpMethod.Post, "api/auth/manual-login", "{\"Username\":\"someone\",\"Domain\":\"" + Environment.MachineName +
                "\",\"Password\":\"" + Convert.ToBase64String(rsa.ProcessBlock(password, 0, password.Length)) + "\"}", HttpStatusCode.Unauthorized);

            for (var i = 0; i < 60 && !(Directory.Exists(backups) && Directory.GetFiles(backups, "Bridge-*.ee4").Any()); i++) Thread.Sleep(500);
            Assert.NotEmpty(Directory.GetFiles(backups, "Bridge-*.ee4"));

            // The shell downloads the client package and checks its files against the heartbeat's MD5s.
            using (var zip = new ZipArchive(client.GetStreamAsync(Web + "download/client").Result))
            using (var exe = zip.GetEntry("Calretec.ExpertEstimation.Client.exe").Open())
            {
                var beat = JObject.Parse(ServerTests.Call<IHeartbeatService, string>("Heartbeat", s => s.Beat()));
                Assert.Equal(Encoding.Default.GetString(MD5.Create().ComputeHash(exe)),
                    (string)beat["ClientFileCheckSumsByFileName"]["Calretec.ExpertEstimation.Client.exe"]);
            }
            Assert.Equal(0, server.Stop());

            server.Start("--export");
            Assert.Equal(0, server.Stop());
            var exports = Path.Combine(server.DataFolder, "Exports");
            foreach (var file in new[] { "Bridge.ee4", "ServerSecurityConfiguration.adf", "ProjectFolders.adf", "ChatExport.eedf" })
                Assert.True(File.Exists(Path.Combine(exports, file)), file + server.Output);

            Directory.Delete(Path.Combine(server.DataFolder, "Databases"), true);
            server.Start("--import", "--script");
            Assert.True(0 == server.Stop(), server.Output);

            server.Start("--script");
            Assert.True(server.WaitForOutput("Press Q to exit"), server.Output);
            Assert.Contains("\"name\":\"Bridge\"", Send(client, HttpMethod.Get, "apiv2/projects", null, HttpStatusCode.OK));
        }
    }
}
