/*
 * Registers the core assembly's services with Autofac. Types marked SingleInstance share one
 * instance per container. The rest get a new instance at each resolution, as do the install
 * engines and expert estimation services found by scanning this assembly. FileSystem supplies the
 * IFileSystem that InstallEngineBase uses for its folder work, and the alias at the top binds
 * IHttpClientFactory to the project's own interface.
 */
using System.IO.Abstractions;
using System.Linq;
using System.Net.Http;
using System.Reflection;

using Autofac;

using IHttpClientFactory = Calretec.ProductSelector.Core.Infrastructure.IHttpClientFactory;

namespace Calretec.ProductSelector.Core.Infrastructure;

public class CoreAutofacModule : Autofac.Module
{
  protected override void Load(
    ContainerBuilder builder
  )
  {
    // The scans below look only at types in this assembly.
    Assembly thisAssembly = typeof(CoreAutofacModule).Assembly;

    _ = builder.RegisterType<Engine.WindowsServiceManager>().AsImplementedInterfaces();

    _ = builder.RegisterType<Engine.ManifestParser>().AsImplementedInterfaces().SingleInstance();
    _ = builder.RegisterType<Engine.ZipExtractor>().AsImplementedInterfaces().SingleInstance();
    _ = builder.RegisterType<Engine.OfflineInstallEngine>().AsImplementedInterfaces();
    _ = builder.RegisterType<Engine.ProgressSection>().AsImplementedInterfaces().SingleInstance();
    _ = builder.RegisterType<Engine.OnlineComponentInstallerLocator>().AsImplementedInterfaces().SingleInstance();
    _ = builder.RegisterType<Engine.ShortcutFactory>().AsImplementedInterfaces();
    _ = builder.RegisterType<Services.ProductService>().AsImplementedInterfaces();
    _ = builder.RegisterType<ComponentLocator>().AsImplementedInterfaces();
    _ = builder.RegisterType<Engine.ProgressReporter>().AsImplementedInterfaces();
    _ = builder.RegisterType<FileSystem>().AsImplementedInterfaces();

    _ = builder.RegisterType<Engine.LicenceAgreementLocator>().AsImplementedInterfaces();

    _ = builder.RegisterType<ShellInstanceDetector>().AsImplementedInterfaces();

    // Exposed only as IHttpClientFactory, not as all of its interfaces, so it is resolved solely
    // through that alias.
    _ = builder.RegisterType<HttpClientFactory>().As<IHttpClientFactory>();
    _ = builder.RegisterType<DateTimeProvider>().AsImplementedInterfaces().SingleInstance();
    _ = builder.RegisterType<Services.ComponentDownloadUriService>().AsImplementedInterfaces().SingleInstance();
    _ = builder.RegisterType<Services.ComponentUpgradeReleaseNotesService>().AsImplementedInterfaces().SingleInstance();
    _ = builder.RegisterType<Services.UriExistsService>().AsImplementedInterfaces().SingleInstance();
    _ = builder.RegisterType<Validation.LicenceKeyValidator>().AsImplementedInterfaces().SingleInstance();
    _ = builder.RegisterType<Engine.ComponentRetriever>().AsImplementedInterfaces().SingleInstance();
    _ = builder.RegisterType<Engine.SystemEnvironment>().AsImplementedInterfaces().SingleInstance();

    _ = builder.RegisterType<Services.NetworkDiagnosticService>().AsImplementedInterfaces().SingleInstance();

    // Non-abstract types only, since abstract bases such as InstallEngineBase cannot be created.
    _ = builder.RegisterAssemblyTypes(thisAssembly)
      .Where(t => !t.IsAbstract)
      .Where(t => t.IsAssignableTo<Engine.IExpertEstimationService>())
      .AsImplementedInterfaces()
      .InstancePerDependency();

    // Every install engine found is registered under the IInstallEngine interface, which lets them
    // be resolved together as the array that InstallEngineComponentMatcher searches.
    _ = builder.RegisterAssemblyTypes(thisAssembly)
      .Where(t => !t.IsAbstract)
      .Where(t => t.IsAssignableTo<Engine.IInstallEngine>())
      .AsImplementedInterfaces()
      .InstancePerDependency();
  }
}
