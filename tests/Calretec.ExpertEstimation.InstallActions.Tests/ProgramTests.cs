/*
 * End-to-end tests that launch the install-actions executable as a child process and judge it only
 * from outside. They check its exit code, its standard output, the LocalMachine certificate store
 * and the file of netsh command lines named by WINDOWS_HOSTS_LOG. Each test gets a fresh temporary
 * folder, into which some tests write a server config that the program reads when that folder is
 * passed as an argument. Certificates with the test subject name are removed before and after each
 * test, so FindCertificate only sees what the run under test created. Run, StubsFolder and
 * HostCalls are shared by every test.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using Xunit;

namespace Calretec.ExpertEstimation.InstallActions.Tests
{
    /// <summary>
    /// Runs Calretec.ExpertEstimation.InstallActions.exe as its README start command does: under Mono,
    /// with stubs/WindowsHosts first on PATH so "netsh" is the stand-in, which logs to WINDOWS_HOSTS_LOG.
    /// The certificate jobs use Mono's LocalMachine store opened as the program opens it (store name "MY";
    /// Mono's store folders are case-sensitive, so StoreName.My would be another store).
    /// </summary>
    public class ProgramTests : IDisposable
    {
        /// <summary>
        /// Must match the SecurityCertificateName written by WriteServerConfig and the name passed
        /// to addnetshbinding, since FindCertificate and RemoveSelfSignedCertificates look
        /// certificates up by this subject name.
        /// </summary>
        private const string CertificateName = "CalretecExpertEstimationServerSelfSigned";
        /// <summary>
        /// xUnit builds a new instance for each test, so every test gets its own folder, config and
        /// log file.
        /// </summary>
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "installactions-" + Guid.NewGuid().ToString("N"));
        private readonly string _hostsLog;

        /// <summary>
        /// Clears leftover certificates first, so one from an earlier failed run cannot make
        /// FindCertificate non-null.
        /// </summary>
        public ProgramTests()
        {
            Directory.CreateDirectory(_folder);
            _hostsLog = Path.Combine(_folder, "hosts.log");
            RemoveSelfSignedCertificates();
        }

        public void Dispose()
        {
            RemoveSelfSignedCertificates();
            // The recursive delete removes the config, the netsh log and any empty server exe
            // written by a test.
            Directory.Delete(_folder, true);
        }

        [Fact]
        public void No_arguments_prints_help_and_exits_zero()
        {
            // With no arguments, Run passes an empty argument string.
            var (exitCode, output) = Run();

            Assert.Equal(0, exitCode);
            Assert.Contains("Expert Estimation Install Actions Help.", output);
        }

        [Fact]
        public void ShowExamples_prints_usage_examples()
        {
            var (exitCode, output) = Run("showexamples");

            Assert.Equal(0, exitCode);
            Assert.Contains("Usage Examples", output);
        }

        [Fact]
        public void Unknown_action_prints_error_and_exits_non_zero()
        {
            var (exitCode, output) = Run("bogus");

            Assert.NotEqual(0, exitCode);
            Assert.Contains("Invalid Action bogus", output);
        }

        [Fact]
        public void CreateCertificate_puts_self_signed_certificate_into_local_machine_store()
        {
            // Spelled in mixed case here, while other tests pass the action names in lower case.
            var (exitCode, _) = Run("CreateCertificate");

            Assert.Equal(0, exitCode);
            Assert.NotNull(FindCertificate());
        }

        [Fact]
        public void InstallCertificate_creates_certificate_and_binds_it_on_configured_port()
        {
            WriteServerConfig("Enabled");

            // The config's BaseHttpsWebUrl gives port 1240, which appears in both expected netsh
            // lines.
            var (exitCode, _) = Run("installcertificate", _folder);

            Assert.Equal(0, exitCode);
            var thumbprint = FindCertificate()?.Thumbprint;
            Assert.NotNull(thumbprint);
            // The urlacl reservation comes before the sslcert binding, and certhash must equal the
            // thumbprint of the certificate now in the store.
            Assert.Equal(new[]
            {
                "netsh http add urlacl url=https://+:1240/ \"user=Local Service\"",
                $"netsh http add sslcert ipport=0.0.0.0:1240 certhash={thumbprint} certstorename=MY appid={{87d0608e-dfc9-44a7-b51c-5707b337157a}}",
            }, HostCalls());
        }

        [Fact]
        public void InstallCertificate_does_nothing_when_certificate_disabled_in_config()
        {
            WriteServerConfig("Disabled");

            var (exitCode, output) = Run("installcertificate", _folder);

            Assert.Equal(0, exitCode);
            Assert.Contains("Security Certificate currently disabled", output);
            Assert.Null(FindCertificate());
            // With the certificate disabled, the run still exits 0 but creates no certificate and
            // calls netsh not at all.
            Assert.Empty(HostCalls());
        }

        [Fact]
        public void UninstallCertificate_removes_binding_and_certificate()
        {
            WriteServerConfig("Enabled");
            // Creates the certificate so uninstall has one to remove; this run's exit code is not
            // checked.
            Run("createcertificate");

            var (exitCode, _) = Run("uninstallcertificate", _folder);

            Assert.Equal(0, exitCode);
            Assert.Null(FindCertificate());
            // Removal runs in the reverse order of install: the sslcert binding goes before the
            // urlacl reservation.
            Assert.Equal(new[]
            {
                "netsh http delete sslcert ipport=0.0.0.0:1240",
                "netsh http delete urlacl url=https://+:1240/",
            }, HostCalls());
        }

        [Fact]
        public void AddNetShBinding_binds_named_certificate_on_given_port()
        {
            Run("createcertificate");
            var thumbprint = FindCertificate().Thumbprint;

            // The empty first argument keeps the port and certificate name in their positions; Run
            // quotes it as "" so it still reaches the program.
            var (exitCode, _) = Run("addnetshbinding", "", "1237", CertificateName);

            Assert.Equal(0, exitCode);
            Assert.Equal(new[]
            {
                "netsh http add urlacl url=https://+:1237/ \"user=Local Service\"",
                $"netsh http add sslcert ipport=0.0.0.0:1237 certhash={thumbprint} certstorename=MY appid={{87d0608e-dfc9-44a7-b51c-5707b337157a}}",
            }, HostCalls());
        }

        [Fact]
        public void DeleteNetShBinding_without_port_removes_binding_on_default_port()
        {
            // No config is written and no port given, so the binding removed is on port 1236.
            var (exitCode, _) = Run("deletenetshbinding");

            Assert.Equal(0, exitCode);
            Assert.Equal(new[]
            {
                "netsh http delete sslcert ipport=0.0.0.0:1236",
                "netsh http delete urlacl url=https://+:1236/",
            }, HostCalls());
        }

        [Fact]
        public void ServiceStart_creates_certificate_and_binding_before_installing_service()
        {
            // Mono has no service control manager behind ServiceController and ManagedInstallerClass,
            // so only the certificate and binding steps that come first are followed here.
            WriteServerConfig("Enabled");
            // An empty file is enough to get past the server exe lookup that
            // ServiceStop_without_server_exe_fails_before_touching_anything shows failing when the
            // file is absent.
            File.WriteAllBytes(Path.Combine(_folder, "Calretec.ExpertEstimation.Server.exe"), new byte[0]);

            // The exit code is ignored, since the service steps that follow cannot complete under
            // Mono.
            var (_, output) = Run("servicestart", _folder);

            Assert.Contains("Install service", output);
            Assert.NotNull(FindCertificate());
            // Only the two add calls are counted, so any later netsh lines do not affect the
            // check.
            Assert.Equal(2, HostCalls().Count(c => c.StartsWith("netsh http add ")));
        }

        [Fact]
        public void ServiceStop_without_server_exe_fails_before_touching_anything()
        {
            var (exitCode, output) = Run("servicestop", _folder);

            Assert.NotEqual(0, exitCode);
            Assert.Contains("Unable to locate Calretec.ExpertEstimation.Server.exe", output);
            Assert.Empty(HostCalls());
        }

        private void WriteServerConfig(string securityCertificate)
        {
            File.WriteAllText(Path.Combine(_folder, "Calretec.ExpertEstimation.Server.exe.config"),
$@"<?xml version=""1.0"" encoding=""utf-8""?>
<configuration>
  <appSettings>
    <add key=""BaseHttpsWebUrl"" value=""https://+:1240/"" />
    <add key=""SecurityCertificate"" value=""{securityCertificate}"" />
    <add key=""SecurityCertificateStore"" value=""LocalMachine"" />
    <add key=""SecurityCertificateName"" value=""{CertificateName}"" />
  </appSettings>
</configuration>");
        }

        /// <summary>
        /// A missing log means netsh was never called, which gives an empty array.
        /// </summary>
        private string[] HostCalls() => File.Exists(_hostsLog) ? File.ReadAllLines(_hostsLog) : new string[0];

        /// <summary>
        /// Returns the exit code and standard output; standard error is not redirected.
        /// </summary>
        private (int, string) Run(params string[] args)
        {
            var exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Calretec.ExpertEstimation.InstallActions.exe");
            // Wraps each argument in quotes, e.g. ("addnetshbinding", "", "1237") becomes
            // "addnetshbinding" "" "1237".
            var arguments = string.Join(" ", args.Select(a => "\"" + a + "\""));
            // The Mono.Runtime type exists only when running on Mono, where the exe must be passed
            // to the mono launcher.
            var onMono = Type.GetType("Mono.Runtime") != null;
            var info = new ProcessStartInfo(onMono ? "mono" : exe, onMono ? $"\"{exe}\" {arguments}" : arguments)
            {
                UseShellExecute = false,
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                WorkingDirectory = _folder,
            };
            // Putting the stubs folder first makes "netsh" resolve there before any system copy.
            info.EnvironmentVariables["PATH"] = StubsFolder() + Path.PathSeparator + Environment.GetEnvironmentVariable("PATH");
            info.EnvironmentVariables["WINDOWS_HOSTS_LOG"] = _hostsLog;
            using (var process = Process.Start(info))
            {
                // Closing input gives the program end of stream if it reads, instead of a wait for
                // input.
                process.StandardInput.Close();
                // Reading all output before WaitForExit keeps a full output pipe from blocking the
                // child while the test waits on it.
                var output = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                return (process.ExitCode, output);
            }
        }

        private static string StubsFolder()
        {
            var directory = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            // Walks up from the test output folder until an ancestor contains stubs/WindowsHosts.
            while (!Directory.Exists(Path.Combine(directory.FullName, "stubs", "WindowsHosts")))
            {
                directory = directory.Parent;
            }
            return Path.Combine(directory.FullName, "stubs", "WindowsHosts");
        }

        private static X509Certificate2 FindCertificate()
        {
            // This constructor opens the store named "MY", matching the certstorename=MY in the
            // expected netsh lines.
            using (var store = new X509Store(StoreLocation.LocalMachine))
            {
                store.Open(OpenFlags.ReadOnly);
                // validOnly is false so a self-signed certificate still matches; null when none is
                // found.
                return store.Certificates.Find(X509FindType.FindBySubjectName, CertificateName, false).Cast<X509Certificate2>().FirstOrDefault();
            }
        }

        private static void RemoveSelfSignedCertificates()
        {
            using (var store = new X509Store(StoreLocation.LocalMachine))
            {
                // ReadWrite is required for RemoveRange to change the store.
                store.Open(OpenFlags.ReadWrite);
                store.RemoveRange(store.Certificates.Find(X509FindType.FindBySubjectName, CertificateName, false));
            }
        }
    }
}
