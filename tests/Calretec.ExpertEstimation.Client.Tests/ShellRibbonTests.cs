/*
 * Builds the shell's ribbon pages without WPF and checks them. GlobalRibbonBuilder is fed the
 * activate-view and report generation strategies over screen metadata whose lazy view models
 * return null. The shell's own ribbon comes from a RibbonBuilderService over the reports module's
 * shell-owned actions, each registered with the metadata that the module's private
 * GetMetaDataForRibbonAction returns. Every dependency is a Castle proxy that answers null. The
 * tests compare the pages' key tips and check that each icon the Reports tab loads exists among
 * the client's compiled resources.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Resources;
using System.Windows.Media.Imaging;
using System.IO.Packaging;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using Autofac;
using Autofac.Features.Metadata;
using Castle.DynamicProxy;
using Calretec.ExpertEstimation.Client.Infrastructure;
using Calretec.ExpertEstimation.Client.ViewModels.Shell;
using Calretec.ExpertEstimation.Client.ViewModels.Reports;
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.Commands;
using Calretec.ExpertEstimation.ClientInfrastructure.Modules;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Interfaces;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.RibbonModels;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Services;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.Modules.Reports;
using Calretec.ExpertEstimation.Modules.Reports.ViewModels.Actions.Shell.Reports;
using Calretec.ExpertEstimation.Modules.Reports.ViewModels.CodeSetValues;
using Calretec.InterApp.UsageReporting;
using Xunit;

namespace Calretec.ExpertEstimation.Client.Tests
{
    /// <summary>
    /// The shell's ribbon pages, as GlobalRibbonBuilder builds them from the ribbon item
    /// generation strategies (the DevExpress and WPF stand-ins carry the items under Mono).
    /// </summary>
    public class ShellRibbonTests
    {
        /// <summary>
        /// One generator is shared so that Castle reuses the proxy types it has already generated.
        /// </summary>
        private static readonly ProxyGenerator Generator = new ProxyGenerator();

        /// <summary>
        /// Lets a test describe a screen by its view model type alone.
        /// </summary>
        private sealed class Metadata : IViewModelMetadata
        {
            public Type ViewModelType { get; set; }
        }

        [Fact]
        public void The_reports_list_and_the_report_drop_downs_share_one_Reports_tab()
        {
            // WPF registers the pack: scheme of the icons' addresses at start; Mono's WindowsBase
            // does it when its PackUriHelper is first used.
            Assert.Equal("pack", PackUriHelper.UriSchemePack);
            // A container holding only what the strategies resolve: the generic activate-view
            // command and null-answering proxies.
            var builder = new ContainerBuilder();
            builder.RegisterGeneric(typeof(ActivateViewCommand<>)).InstancePerDependency();
            builder.Register(_ => Generator.CreateInterfaceProxyWithoutTarget<ICurrentProject>(new Answers(_ => null)));
            builder.Register(_ => Generator.CreateInterfaceProxyWithoutTarget<ICoroutineViewActivator>(new Answers(_ => null)));
            builder.Register(_ => Generator.CreateInterfaceProxyWithoutTarget<IUsageLog>(new Answers(_ => null)));
            var scope = builder.Build();
            // Each screen's lazy view model yields null, so building the pages must not need a
            // screen instance.
            var screens = new[] { typeof(ReportsListViewModel), typeof(CodeSetReportViewModel) }
                .Select(t => new Meta<Lazy<ViewModel>, IViewModelMetadata>(new Lazy<ViewModel>(() => null), new Metadata { ViewModelType = t }))
                .ToArray();
            // No menu item strategies are given. Both item strategies share the same screens and
            // scope.
            var ribbon = new GlobalRibbonBuilder(new IRibbonMenuItemGenerationStrategy[0], new IRibbonItemGenerationStrategy[]
            {
                new ActivateViewRibbonItemGenerationStrategy(screens, scope),
                new ReportRibbonItemGenerationStrategy(screens, scope)
            });

            // The reports page is found by its key tip. Single requires both strategies' items to
            // land on one page.
            var reportTabs = ribbon.BuildGlobalRibbonPages().Where(p => p.KeyTip == "R").ToList();

            Assert.Single(reportTabs);

            // The shell's own ribbon (the actions its view id owns, registered with the reports
            // module's metadata) puts its report drop-downs on a tab with the Reports tab's key tip.
            var shellTabs = ShellActionsRibbon().Categories.SelectMany(c => c.Pages)
                .Where(p => p.Groups.SelectMany(g => g.Items).OfType<DropDownItem>().Any())
                .Select(p => p.KeyTip);
            // Each shell page that holds a drop-down must carry the key tip R, the same as the
            // Reports tab, so that Distinct leaves only R.
            Assert.Equal(new[] { "R" }, shellTabs.Append(reportTabs.Single().KeyTip).Distinct());
        }

        private static IRibbonBuilderResult ShellActionsRibbon()
        {
            var shell = new Guid(ViewIdReference.ShellViewModelViewId);
            // The concrete actions under the shell reports namespace whose owner attribute names
            // the shell's view id.
            var actions = ClientContainer.LoadableTypes(typeof(ReportsModule).Assembly)
                .Where(t => t.Namespace?.StartsWith(typeof(ViewProjectReportsParentAction).Namespace) == true)
                .Where(t => !t.IsAbstract && typeof(IRibbonAction).IsAssignableFrom(t) && t.GetCustomAttribute<RibbonOwnerViewIdAttribute>()?.OwnerViewId == shell)
                .ToArray();
            var metadata = typeof(ReportsModule).GetMethod("GetMetaDataForRibbonAction", BindingFlags.NonPublic | BindingFlags.Instance);
            var builder = new ContainerBuilder();
            builder.RegisterSource(new InterfaceMetadataRegistrationSource());
            // Each action is registered with the metadata that the module computes for its type.
            builder.RegisterTypes(actions).As<IRibbonAction>()
                .WithMetadata(t => (IEnumerable<KeyValuePair<string, object>>)metadata.Invoke(new ReportsModule(), new object[] { t }));
            // Each interface parameter of each action's constructor gets a null-answering proxy.
            // Single throws if an action has more than one constructor.
            foreach (var service in actions.SelectMany(t => t.GetConstructors().Single().GetParameters()).Select(p => p.ParameterType).Where(t => t.IsInterface).Distinct())
            {
                builder.Register(_ => Generator.CreateInterfaceProxyWithoutTarget(service, new Answers(_ => null))).As(service);
            }

            // Registrations are resolved as lazy values with metadata, so no action is constructed
            // until the builder reads it.
            var registrations = builder.Build().Resolve<IEnumerable<Meta<Lazy<IRibbonAction>, IRibbonActionMetadata>>>();
            // One factory is passed for each ribbon item kind, each building the test's ribbon
            // models. The order must follow the constructor's parameters.
            var ribbonBuilder = new RibbonBuilderService(registrations,
                e => new ButtonItem(e), e => new ButtonWithDescriptionItem(e), e => new CheckItem(e),
                (caption, category) => new Category(caption, category), (caption, page, keyTip) => new Page(caption, page, keyTip),
                (caption, group) => new Group(caption, group), (e, children) => new DropDownItem(e, children),
                e => new BarEditItem(e), (e, children) => new SplitButtonItem(e, children), e => new ColorEditButtonItem(e),
                e => new SplitterItem(e), Generator.CreateInterfaceProxyWithoutTarget<IUsageLog>(new Answers(_ => null)));
            // The owner is a ShellViewModel whose constructor never ran, and no state context is
            // given.
            return ribbonBuilder.BuildRibbon(FormatterServices.GetUninitializedObject(typeof(ShellViewModel)), null);
        }

        /// <summary>
        /// The item and its sub-menu's items, read by name (the test doesn't reference WPF).
        /// </summary>
        private static IEnumerable<object> WithSubItems(object item) =>
            new[] { item }.Concat((item.GetType().GetProperty("Items")?.GetValue(item) as IEnumerable)?.Cast<object>().SelectMany(WithSubItems) ?? Enumerable.Empty<object>());

        /// <summary>
        /// The icons the client's code loads by name are the Reports tab's (each area's drop-down and
        /// its reports): WPF throws on a pack URI the application's resources don't hold, while the
        /// shell builds its ribbon. WPF keeps the resources under their lower-cased paths.
        /// </summary>
        [Fact]
        public void Every_icon_the_Reports_tab_loads_is_among_the_clients_resources()
        {
            // The pack scheme must be registered before any BitmapImage is given a pack URI.
            Assert.Equal("pack", PackUriHelper.UriSchemePack);
            var client = typeof(ReportsListViewModel).Assembly;
            string[] resources;
            // The keys of the client's compiled WPF resources. If the stream is missing,
            // GetManifestResourceStream returns null and ResourceReader throws.
            using (var reader = new ResourceReader(client.GetManifestResourceStream(client.GetName().Name + ".g.resources")))
            {
                resources = reader.Cast<DictionaryEntry>().Select(e => (string)e.Key).ToArray();
            }

            var builder = new ContainerBuilder();
            builder.RegisterGeneric(typeof(ActivateViewCommand<>)).InstancePerDependency();
            builder.Register(_ => Generator.CreateInterfaceProxyWithoutTarget<ICurrentProject>(new Answers(_ => null)));
            builder.Register(_ => Generator.CreateInterfaceProxyWithoutTarget<ICoroutineViewActivator>(new Answers(_ => null)));
            builder.Register(_ => Generator.CreateInterfaceProxyWithoutTarget<IUsageLog>(new Answers(_ => null)));
            var scope = builder.Build();
            // Every type in the assembly that carries ReportAttribute stands for a report screen.
            var screens = ClientContainer.LoadableTypes(typeof(ReportAttribute).Assembly)
                .Where(t => t.GetCustomAttributes(typeof(ReportAttribute), false).Any())
                .Select(t => new Meta<Lazy<ViewModel>, IViewModelMetadata>(new Lazy<ViewModel>(() => null), new Metadata { ViewModelType = t }))
                .ToArray();

            // Walks each definition's item and its sub-items, reads LargeGlyph and Glyph by
            // reflection and keeps those that are BitmapImages. Each URI path is unescaped,
            // stripped of its leading slash and lower-cased, matching how the resource keys are
            // stored. Example: a path "/Images/A%20B.png" becomes "images/a b.png".
            var icons = new ReportRibbonItemGenerationStrategy(screens, scope).GetRibbonItemDefinitions()
                .SelectMany(d => WithSubItems((object)d.Item))
                .SelectMany(i => new[] { "LargeGlyph", "Glyph" }.Select(glyph => i.GetType().GetProperty(glyph)?.GetValue(i)))
                .OfType<BitmapImage>()
                .Select(i => Uri.UnescapeDataString(i.UriSource.AbsolutePath).TrimStart('/').ToLowerInvariant())
                .Distinct()
                .ToArray();

            // Six distinct icons are expected. Adding or removing a report icon changes this
            // count.
            Assert.Equal(6, icons.Length);
            Assert.All(icons, icon => Assert.Contains(icon, resources));
        }
    }
}
