using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Autofac;
using Caliburn.Micro;
using Calretec.ProductSelector.Core.Engine;
using Calretec.ProductSelector.Cli.Infrastructure;
using Calretec.ProductSelector.Core.Engine.Models;
using Calretec.ProductSelector.Core.Infrastructure;
using Calretec.ProductSelector.Core.Validation;
using Calretec.ProductSelector.UI;
using Calretec.ProductSelector.UI.Enums;
using Calretec.ProductSelector.UI.Infrastructure;
using Calretec.ProductSelector.UI.Messages;
using Calretec.ProductSelector.UI.ViewModels;
using Extranet;
using ICSharpCode.SharpZipLib.Zip;
using Serilog;
using Xunit;

namespace Calretec.ProductSelector.UI.Tests
{
    /// <summary>
    /// The product selector's jobs that Mono can load (WPF can't run here): the licence key check
    /// against the extranet stand-in, the legacy argument rewrite of Program, and an install through
    /// the installation view model on the core's engines. Mono can neither compile Program.Main (it
    /// makes the WPF App) nor build the program's container (IoC scans the exe, whose views need
    /// PresentationFramework), so the tests join the same classes as IoC does, without the WPF ones.
    /// Installs and logs go to a temporary %ProgramData%, set before the core's ComponentLocator
    /// reads it.
    /// </summary>
    public class ProductSelectorUiTests
    {
        private static readonly string Root = Path.Combine(Path.GetTempPath(), "ProductSelectorUiTests", Guid.NewGuid().ToString("N"));

        static ProductSelectorUiTests()
        {
            Environment.SetEnvironmentVariable("ProgramData", Path.Combine(Root, "ProgramData"));
            Environment.SetEnvironmentVariable("XDG_DESKTOP_DIR", Path.Combine(Root, "Desktop"));
            Directory.CreateDirectory(Path.Combine(Root, "cwd"));
            Directory.SetCurrentDirectory(Path.Combine(Root, "cwd"));
        }

        private static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        /// <summary>
        /// The registrations of the program's IoC that Mono can load: the core's module, the
        /// preference store, the web request service, the extranet configuration and the licence
        /// agreement step (no window manager: the test packages carry no agreement).
        /// </summary>
        private static IContainer Container()
        {
            var builder = new ContainerBuilder();
            builder.RegisterModule<CoreAutofacModule>();
            builder.RegisterInstance(SerilogBootstrap.GetLoggerWpf()).As<ILogger>().SingleInstance();
            builder.Register(_ => new UserPreferenceStore(Path.Combine(Root, "User"), Path.Combine(Root, "Licence")))
                .AsImplementedInterfaces().SingleInstance();
            builder.RegisterType<WebRequestService>().AsImplementedInterfaces().InstancePerDependency();
            builder.RegisterType<AppConfig>().As<IApplicationConfiguration>().SingleInstance();
            builder.Register(c => new LicenceAgreementProcessor(new EventAggregator(), c.Resolve<ILicenceAgreementLocator>(), null))
                .AsImplementedInterfaces().SingleInstance();
            return builder.Build();
        }

        /// <summary>The licence key screen asking the extranet stand-in (as with -e/--extranet-url).</summary>
        private static LicenceKeyViewModel LicenceKeyScreen(ExtranetServer extranet)
        {
            var container = Container();
            var configuration = container.Resolve<IApplicationConfiguration>();
            configuration.SetExtranetOverride(extranet.Prefix);
            configuration.Initialise();
            return new LicenceKeyViewModel(new EventAggregator(), null, container.Resolve<ILicenceKeyValidator>(), null);
        }

        [Fact]
        public async Task MalformedLicenceKeyIsRefusedWithoutAskingTheExtranet()
        {
            // The extranet is not started: asking it would end in another message.
            using var extranet = new ExtranetServer($"http://localhost:{FreePort()}/");
            var screen = LicenceKeyScreen(extranet);

            // 17 letters and digits once the hyphens are dropped.
            await screen.SetLicenceKeyAsync("ABCD-EFGH-IJKLM-NOPQ");

            Assert.True(screen.HasError);
            Assert.True(screen.IsInvalidLicenceKey);
            Assert.Equal("Licence key is not in the correct format.", screen.ErrorMessage);
        }

        [Fact]
        public async Task WellFormedLicenceKeyIsRefusedByTheExtranet()
        {
            using var extranet = new ExtranetServer($"http://localhost:{FreePort()}/");
            extranet.Start();
            var screen = LicenceKeyScreen(extranet);

            // 18 letters and digits, hyphens ignored, lower case accepted: the format passes, the
            // extranet refuses the key.
            await screen.SetLicenceKeyAsync("abcd-efgh-ijklm-nopqr");

            Assert.True(screen.IsInvalidLicenceKey);
            Assert.Equal("The licence key is invalid.", screen.ErrorMessage);
        }

        [Fact]
        public void LegacyInstallerArgumentsAreRewrittenBeforeParsing()
        {
            var args = new[] { "/ProductName:Expert Estimation", "/ComponentName:Shell", "/ComponentName:Server" };

            typeof(Program).GetMethod("MigrateLegacyCommandLineArgs", BindingFlags.NonPublic | BindingFlags.Static)!
                .Invoke(null, new object[] { args });

            // Only the two whole tokens the legacy installer and the product launches use are rewritten.
            Assert.Equal(new[] { "--ProductName=Expert Estimation", "--ComponentName=Shell", "/ComponentName:Server" }, args);
        }

        [Fact]
        public async Task SkipWithTheLaterReminderSavesItAndGoesOnToLaunch()
        {
            var container = Container();
            var screen = new ProductLauncherViewModel(new EventAggregator(), null, container.Resolve<IComponentLocator>(), null,
                container.Resolve<IUserPreferenceStore>(), container.Resolve<ILogger>(), null);
            // As activation stores them; the product is not installed, so the launch reports it.
            typeof(ProductLauncherViewModel).GetField("_startupArgs", BindingFlags.NonPublic | BindingFlags.Instance)!
                .SetValue(screen, new StartupArgs { ProductName = "Not Installed", ComponentName = Core.StartupArgsComponentType.Shell });
            screen.SelectedReminderType = ProductUpgradeReminderType.RemindMeLater;

            await screen.Skip();

            Assert.True(screen.ErrorExists);
            Assert.Equal(ProductUpgradeReminderType.RemindMeLater, Container().Resolve<IUserPreferenceStore>().GetModel().ProductUpgradeReminderType);
        }

        [Fact]
        public async Task OfflineZipInstallsThroughTheInstallationScreen()
        {
            var zipPath = Path.Combine(Root, "Shell.4.0.0.0.zip");
            using (var zip = new ZipOutputStream(File.Create(zipPath)))
            {
                void Add(string name, string content)
                {
                    zip.PutNextEntry(new ZipEntry(name));
                    var bytes = Encoding.UTF8.GetBytes(content);
                    zip.Write(bytes, 0, bytes.Length);
                }

                Add("manifest.json", "{\"ProductName\":\"Expert Estimation\",\"ComponentName\":\"Shell\",\"Version\":\"4.0.0.0\"}");
                Add("Calretec.ExpertEstimation.Shell.UI.exe", "shell");
            }

            var container = Container();
            // As the offline install does once the user has picked the zip and confirmed.
            Assert.True(container.Resolve<IManifestParser>().TryLoadManifest(zipPath, out var manifest).IsSuccess);
            var information = container.Resolve<IOfflineInstallEngine>().GetInstallationInformation(manifest, zipPath, true);
            var screen = new InstallationViewModel(
                new EventAggregator(),
                container.Resolve<IInstallEngine[]>(),
                null,
                container.Resolve<Func<IProgress<Core.Models.UpdatedProgress>, IProgressReporter>>());

            await screen.HandleAsync(
                new DoInstallationRequest(information.Product, new[] { information.Component }, InstallActionType.Install, InstallationType.Offline),
                CancellationToken.None);

            Assert.False(screen.ErrorExists);
            Assert.Equal("Offline installation complete", screen.StatusText);
            Assert.True(File.Exists(Path.Combine(Root, "ProgramData", "Calretec", "Expert Estimation", "Shell", "Shell.4.0.0.0", "Calretec.ExpertEstimation.Shell.UI.exe")));
        }
    }
}
