using System;
using System.Diagnostics;

namespace Calretec.ExpertEstimation.InstallActions.Utils
{
    internal static class NetShUtils
    {
        /// <summary>
        /// Fixed application id passed to netsh as appid; the tripled braces in the interpolated
        /// string wrap it in literal braces.
        /// </summary>
        private const string AppGuid = "87d0608e-dfc9-44a7-b51c-5707b337157a";

        public static void AddNetshAcl(int serverHttpsPort, string certificateThumbprint)
        {
            if (string.IsNullOrWhiteSpace(certificateThumbprint))
            {
                throw new ArgumentNullException(nameof(certificateThumbprint));
            }

            // Only 0-9, a-f and A-F pass, so spaces, quotes or other characters cannot reach the
            // netsh argument string.
            foreach (var c in certificateThumbprint)
            {
                if (!Uri.IsHexDigit(c))
                {
                    throw new ArgumentException("Certificate thumbprint must contain hexadecimal digits only", nameof(certificateThumbprint));
                }
            }

            Console.WriteLine($"Add netsh acl for port {serverHttpsPort}");

            var url = GetServerUrl(serverHttpsPort);
            var createUrlAclResponse = ExecuteNetshCommand("netsh", $"http add urlacl url=\"{url}\" user=\"Local Service\"");
            if (createUrlAclResponse == NetShResponse.AlreadyExists)
            {
                Console.WriteLine($"netsh acl for port {serverHttpsPort} already exists");
            }

            var createSslBindingResponse = ExecuteNetshCommand("netsh", $"http add sslcert ipport=0.0.0.0:{serverHttpsPort} certhash={certificateThumbprint} certstorename=MY appid={{{AppGuid}}}");
            if (createSslBindingResponse == NetShResponse.AlreadyExists)
            {
                Console.WriteLine($"netsh certificate ('{certificateThumbprint}') binding on port {serverHttpsPort} already exists");
            }
        }

        public static void RemoveNetshAcl(int serverHttpsPort)
        {
            var url = GetServerUrl(serverHttpsPort);

            Console.WriteLine($"Remove netsh acl for port {serverHttpsPort}");

            var createSslBindingResponse = ExecuteNetshCommand("netsh", $"http delete sslcert ipport=0.0.0.0:{serverHttpsPort}");
            if (createSslBindingResponse == NetShResponse.NotFound)
            {
                Console.WriteLine($"netsh acl for port {serverHttpsPort} was not found, ignoring");
            }

            var createUrlAclResponse = ExecuteNetshCommand("netsh", $"http delete urlacl url=\"{url}\"");
            if (createUrlAclResponse == NetShResponse.NotFound)
            {
                Console.WriteLine($"netsh certificate binding on port {serverHttpsPort} was not found, ignoring.");
            }
        }

        private static string GetServerUrl(int serverHttpsPort)
        {
            return $"https://+:{serverHttpsPort}/";
        }

        private static NetShResponse ExecuteNetshCommand(string fileName, string args)
        {
            var info = new ProcessStartInfo(fileName, args)
            {
                CreateNoWindow = true,
                WindowStyle = ProcessWindowStyle.Hidden,
                UseShellExecute = false,
                RedirectStandardOutput = true,
            };
            using var process = new Process { StartInfo = info };
            var outData = new System.Text.StringBuilder();
            // Lines are appended with no separator, so the output is searched as one run of text,
            // which is why the patterns below join the error number and message without a space.
            process.OutputDataReceived += (_, outputArgs) => outData.Append(outputArgs.Data ?? string.Empty);
            process.Start();
            process.BeginOutputReadLine();
            process.WaitForExit();
            // A zero exit code returns Success before any output is inspected.
            if (process.ExitCode == 0)
            {
                return NetShResponse.Success;
            }
            if (outData.ToString().Contains("Error: 183Cannot create a file when that file already exists"))
            {
                return NetShResponse.AlreadyExists;
            }
            if (outData.ToString().Contains("Error: 2The system cannot find the file specified"))
            {
                return NetShResponse.NotFound;
            }
            // Reached for any non-zero exit whose output matches neither known pattern.
            throw new Exception($"Failed to create execute {fileName} with error {outData}");
        }
    }

    internal enum NetShResponse
    {
        Success = 0,
        AlreadyExists = 1,
        NotFound = 2,
        Error = 3
    }
}
