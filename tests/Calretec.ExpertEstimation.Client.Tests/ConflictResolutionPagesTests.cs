/*
 * Builds the matrix item paste conflict popup through an Autofac container holding the conflict
 * pages from the pages' namespace and the popup. A MatrixItemConflictResolutionProcessor is then
 * built by hand: the conflicts query reports a location clash for one of two pasted items, and a
 * dialog proxy plays the user. That proxy picks "keep the project's item" on the popup's matrix
 * item page and confirms, and the test checks the pages shown and the items left in the paste.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autofac;
using Castle.DynamicProxy;
using Calretec.ExpertEstimation.Client.Features.CopyPaste;
using Calretec.ExpertEstimation.Client.Features.CopyPaste.ConflictResolutionDecisionsMapper;
using Calretec.ExpertEstimation.Client.Features.CopyPaste.MatrixItem;
using Calretec.ExpertEstimation.Client.Modules;
using Calretec.ExpertEstimation.Client.ViewModels.ConflictResolution;
using Calretec.ExpertEstimation.Client.ViewModels.ConflictResolution.MatrixItem;
using Calretec.ExpertEstimation.ClientInfrastructure.Dialogs;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums.ConflictResolutionOptions;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.LifetimeTracking;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.Options;
using Calretec.ExpertEstimation.ClientInfrastructure.Modules;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClipboardModel;
using Calretec.ExpertEstimation.Dtos.Matrices;
using Calretec.ExpertEstimation.Dtos.Matrices.Query;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Xunit;

namespace Calretec.ExpertEstimation.Client.Tests
{
    /// <summary>
    /// The paste conflict popups and their pages as the client's ViewModelsModule registers them
    /// (given the types of the pages' namespace: a scan meets the client's WPF types, which Mono
    /// can't load; see TypeScanningTestsLast).
    /// </summary>
    public class ConflictResolutionPagesTests
    {
        private static readonly ProxyGenerator Generator = new ProxyGenerator();

        /// <summary>
        /// A target-less proxy of T whose calls are answered through Answers with the given
        /// function.
        /// </summary>
        private static T Proxy<T>(Func<IInvocation, object> answer) where T : class =>
            Generator.CreateInterfaceProxyWithoutTarget<T>(new Answers(answer));

        /// <summary>
        /// Matrix item paste with the option "Always ask": the popup from the container shows its
        /// Overview and Matrix Items pages, and the user's "keep the project's item" on the page
        /// keeps the clashing item out of the paste.
        /// </summary>
        [Fact]
        public void MatrixItemPopupShowsItsPagesAndThePagesDecisionReachesThePaste()
        {
            var builder = new ContainerBuilder();
            builder.RegisterSource(new InterfaceMetadataRegistrationSource());
            // Only types in the namespace of IAmAConflictResolutionViewModel or below it are
            // passed in. "== true" drops types whose Namespace is null.
            ViewModelsModule.RegisterConflictResolutionPages(builder, ClientContainer.LoadableTypes(typeof(ViewModelsModule).Assembly)
                .Where(t => t.Namespace?.StartsWith(typeof(IAmAConflictResolutionViewModel).Namespace, StringComparison.Ordinal) == true).ToArray());
            builder.RegisterType<MatrixItemConflictResolutionViewModel>();
            builder.Register(_ => Proxy<IClientEventBroker>(_ => null));
            // The security provider answers true to every call.
            builder.Register(_ => Proxy<ISecurityProvider>(_ => true));
            using var container = builder.Build();

            var options = new OptionsModel();
            // With "Always ask", a clash opens the popup instead of deciding by default.
            options.ConflictResolutionOptions.PasteMatrixItemsOption = PasteMatrixItemOptions.AlwaysAsk;
            var settings = Proxy<IUserSettingsProvider>(_ => options);
            // Both items are in vertical 1; only their horizontal position differs.
            var free = new MatrixItemClipboardModel { Name = "A", Vertical = 1, Horizontal = 1 };
            var taken = new MatrixItemClipboardModel { Name = "B", Vertical = 1, Horizontal = 2 };
            // The query reports a Location conflict only for taken's clipboard model id.
            var queries = Proxy<IMatrixItemsQueryService>(_ => new GetMatrixItemConflictsResponse
            {
                Conflicts = new List<MatrixItemConflictDto> { new MatrixItemConflictDto { ClipboardModelId = taken.ClipboardModelId, Conflict = MatrixItemConflictType.Location } }
            });

            MatrixItemConflictResolutionViewModel shown = null;
            // Stands in for the user. It keeps the popup, sets the decision on the single item of
            // the single matrix item page, calls Update, and returns true as if the dialog was
            // confirmed.
            var dialogs = Proxy<IModalDialogProvider>(i =>
            {
                shown = (MatrixItemConflictResolutionViewModel)i.Arguments[0];
                // Single fails unless there is exactly one matrix item page.
                var page = shown.VisibleResolutionSelections.Select(s => s.ViewModel).OfType<MatrixItemViewModel>().Single();
                page.Items.Single().Decision = MatrixItemResolutionDecision.KeepProjectItem;
                shown.Update();
                return (bool?)true;
            });
            // The processor is built by hand; only the popup factory comes from the container.
            var processor = new MatrixItemConflictResolutionProcessor(dialogs,
                new MatrixDetailConflictExtractor(queries, new ConflictResolutionDefaultDecisionsResolutionService(settings)),
                new MatrixItemResultAggregator(), container.Resolve<MatrixItemConflictResolutionViewModel.Factory>(),
                Proxy<ILifetimeTracker>(_ => true), Proxy<ILifetimeReference>(_ => null));

            var results = processor.ResolveAnyConflicts(Guid.NewGuid(), ResolutionScope.Local, new[] { free, taken });

            // The pages are in this order: Overview first, then Matrix Items.
            Assert.Equal(new[] { ResolutionSection.Overview, ResolutionSection.MatrixItem }, shown.VisibleResolutionSelections.Select(s => s.Section).ToArray());
            // Only free is pasted, because the decision kept the project's item in place of taken.
            Assert.Equal(new[] { free }, results.MatrixItems.Select(r => r.ClipboardModel).ToArray());
        }
    }
}
