/*
 * Tests that follow a message or a selection through the client's event broker to the part it
 * should change. A server message reaches a provider. A folder selection sets whether a ribbon
 * action can run. A matrix reaches the grid rows of its detail screen. A grid double click asks,
 * via a ribbon action, for a take-off screen. A ribbon built with Autofac runs Italicize on the
 * selected sheet line. Collaborators are Castle interface proxies with no target, and the broker
 * delivers in the background, so several tests wait on a signal or spin until a state appears.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using Autofac;
using Autofac.Features.ResolveAnything;
using Caliburn.Micro;
using Castle.DynamicProxy;
using Calretec.ExpertEstimation.Client.Features.CopyPaste;
using Calretec.ExpertEstimation.Client.Infrastructure.ActivationContextExecuter;
using Calretec.ExpertEstimation.Client.Models.Metrics;
using Calretec.ExpertEstimation.Client.Modules;
using Calretec.ExpertEstimation.Client.Providers;
using Calretec.ExpertEstimation.Client.Providers.TakeOff;
using Calretec.ExpertEstimation.Client.ViewModels.Behaviors;
using Calretec.ExpertEstimation.Client.ViewModels.MatrixDetail;
using Calretec.ExpertEstimation.Client.ViewModels.Metrics.CalculationSheet;
using Calretec.ExpertEstimation.Client.ViewModels.Metrics.CalculationSheet.Actions;
using Calretec.ExpertEstimation.Client.ViewModels.Metrics.CalculationSheet.Operations;
using Calretec.ExpertEstimation.Client.ViewModels.Resources;
using Calretec.ExpertEstimation.Client.ViewModels.Resources.Actions;
using Calretec.ExpertEstimation.Client.ViewModels.TakeOffAttributes;
using Calretec.ExpertEstimation.Client.ViewModels.TakeOffSets;
using Calretec.ExpertEstimation.Client.ViewModels.TakeOffSets.Actions;
using Calretec.ExpertEstimation.Client.ViewModels.TakeOffs;
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.Spreadsheets;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker.Interceptors;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.Matrices;
using Calretec.ExpertEstimation.ClientInfrastructure.Modules;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers.Interfaces;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Context;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Interfaces;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.RibbonModels;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Services;
using Calretec.ExpertEstimation.ClipboardModel;
using Calretec.ExpertEstimation.Dtos.Matrices;
using Calretec.ExpertEstimation.Dtos.ProjectAttachments.Query;
using Calretec.ExpertEstimation.Dtos.TakeOffSets;
using Calretec.ExpertEstimation.FeatureToggling;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Calretec.ExpertEstimation.WebServices.Messages.ProjectAttachments;
using Calretec.ExpertEstimation.WebServices.Metrics;
using Calretec.InterApp.UsageReporting;
using Xunit;

namespace Calretec.ExpertEstimation.Client.Tests
{
    /// <summary>
    /// Client parts that the server's messages and the screens' selections reach through the
    /// client's event broker.
    /// </summary>
    public class ScreenJoinsTests
    {
        /// <summary>
        /// Shared across tests because a ProxyGenerator caches the proxy types it builds, so each
        /// interface is generated once.
        /// </summary>
        private static readonly ProxyGenerator Generator = new ProxyGenerator();
        /// <summary>
        /// A new broker with no interceptors per test, since xUnit makes a new instance of the
        /// class for each test.
        /// </summary>
        private readonly ClientEventBroker _broker = new ClientEventBroker(new IMessageInterceptor[0]);

        /// <summary>
        /// Builds a proxy with no target, so every member call goes to an Answers interceptor built
        /// from the given function.
        /// </summary>
        private static T Proxy<T>(Func<IInvocation, object> answer) where T : class =>
            Generator.CreateInterfaceProxyWithoutTarget<T>(new Answers(answer));

        /// <summary>
        /// The container subscribes what handles messages (IHandle): a spreadsheet the server adds
        /// reaches the attachments provider, which tells the screens.
        /// </summary>
        [Fact]
        public void UploadedSpreadsheetReachesTheAttachmentsProvider()
        {
            // Loaded first from a query that returns an empty response, so the provider starts
            // with no spreadsheets and only the pushed message can add one.
            var provider = new ProjectAttachmentsProvider(Proxy<IProjectAttachmentsQueryService>(_ => new GetAllAttachmentsResponse()), _broker);
            provider.Load(CancellationToken.None);
            var added = new ProvidersTests.Handler<SpreadsheetAddedClientMessage>();
            // The cast chooses the Subscribe overload that takes an IHandle.
            _broker.Subscribe((IHandle)provider);
            _broker.Subscribe(added);

            // Its MIME type comes from the Excel list, so the provider counts the attachment as a
            // spreadsheet.
            var rates = new ProjectAttachmentDto { Id = Guid.NewGuid(), AttachmentId = Guid.NewGuid(), Name = "Rates", MimeType = MimeTypes.ExcelTypes[1] };
            _broker.PublishServerMessage(new ProjectAttachmentAddedMessage(Guid.NewGuid()) { Added = { rates } });

            // Delivery is in the background, so the test waits up to 10 seconds for the provider's
            // announcement before reading its list.
            Assert.True(added.Received.Wait(TimeSpan.FromSeconds(10)));
            Assert.Equal(new[] { "Rates" }, provider.Spreadsheets.Select(s => s.Name));
            // Keeps the handler reachable until the wait and assertions are done.
            GC.KeepAlive(added);
        }

        /// <summary>
        /// Add Category Subfolder can't run with no folder or the root selected, and can under a
        /// folder.
        /// </summary>
        [Fact]
        public void AddCategorySubfolderNeedsAFolderBelowTheRoot()
        {
            // Every method that returns bool answers true and all others answer null, so each
            // security check passes.
            T Allowing<T>() where T : class => Proxy<T>(i => i.Method.ReturnType == typeof(bool) ? (object)true : null);
            // The edition proxy answers PLATINUM for any call, so the edition doesn't block the
            // action.
            var action = new AddCategorySubfolderAction(_broker, null, Allowing<ISecurityProvider>(), Proxy<IProductEditionProvider>(_ => Editions.PLATINUM));
            // With the owner ready and the scope active, only the selection can still decide
            // CanExecute.
            var state = new RibbonActionStateContext();
            state.UpdateMyOwnerIsReady(true);
            state.UpdateMyScopeIsActive(true);
            action.SetRibbonActionStateContext(state);
            // Selection messages carry the action's own LockScope, so the action treats them as
            // its scope's selection.
            void Select(FolderItemViewModel folder) =>
                action.Handle(new SelectionChangedClientMessage<FolderItemViewModel>(action.LockScope, new[] { folder }, folder));

            // Evaluated before any selection, which gives the no-folder case.
            action.ReevaluateRibbonActionCanExecute(true);
            var withNone = action.CanExecute;
            // The root: empty id and no parent.
            Select(new FolderItemViewModel(Guid.Empty, null, "All Resources"));
            var withRoot = action.CanExecute;
            // A folder whose parent is the root's empty id, so it sits one level below the root.
            Select(new FolderItemViewModel(Guid.NewGuid(), Guid.Empty, "Labour"));

            // A single tuple compares all four results at once. The empty string means no failure
            // reasons remain once a folder below the root is selected.
            Assert.Equal((false, false, true, ""), (withNone, withRoot, action.CanExecute, string.Join(";", action.CanExecuteFailedReasons)));
        }

        /// <summary>
        /// A matrix item's row gives the grid its attribute values by attribute id and its
        /// quantity, rate and total.
        /// </summary>
        [Fact]
        public void MatrixItemRowShowsItsAttributeValuesAndTotals()
        {
            var matrixId = Guid.NewGuid();
            var height = Guid.NewGuid();
            var dto = new MatrixWithItemsDto { Id = matrixId, Name = "Walls" };
            // Quantity 8 and rate 20, so the row total should be 8 × 20 = 160.
            var item = new MatrixItemDto(matrixId, 1, 1) { Id = Guid.NewGuid(), Quantity = 8m, CalculatedRate = 20m };
            item.Attributes.Add(new MatrixItemAttributeDto { Id = height, Name = "Height", Value = 3m });
            dto.Items.Add(item);
            var matrix = new MatrixDataModel(dto);
            // Only TryGetMatrix is answered. Other members return null.
            var provider = Proxy<IMatrixProvider>(i =>
            {
                if (i.Method.Name != "TryGetMatrix")
                {
                    return null;
                }

                // Setting the argument fills the out parameter, so the screen gets this matrix,
                // and returning true reports it found.
                i.Arguments[1] = matrix;
                return true;
            });
            var screen = new MatrixDetailViewModel(_broker, null, provider, matrixId);

            // Called directly, with no activation, to fill Items from the provider.
            screen.PopulateData();

            var row = screen.Items.Single();
            // Row attributes are keyed by attribute id, so the Height value 3 is read with the
            // height id.
            Assert.Equal((3m, 8m, 20m, 160m), (row.Attributes[height].Value, row.Quantity, row.EstimatedRate.Value, row.EstimatedTotal.Value));
        }

        /// <summary>
        /// With a take-off set selected on the grid, its double click runs the tab ribbon's Take Off
        /// action, which asks for that set's take-off screen.
        /// </summary>
        [Fact]
        public void DoubleClickingTheSelectedTakeOffSetOpensItsTakeOff()
        {
            var slab = new TakeOffSetItemViewModel(new TakeOffSetDto(Guid.NewGuid(), "Slab", "", "S1", Guid.NewGuid()));
            // Slab is second, so the expected id proves the focused item was used rather than the
            // first row.
            var sets = new BindableCollectionEx<TakeOffSetItemViewModel> { new TakeOffSetItemViewModel(new TakeOffSetDto(Guid.NewGuid(), "Walls", "", "W1", Guid.NewGuid())), slab };
            // The set provider answers the list for any call. The other collaborators are null or
            // proxies that answer null.
            var screen = new TakeOffSetsViewModel(_broker, null, Proxy<ITakeOffSetProvider>(_ => sets), consumer => new RecordLockingDataBehavior(consumer, null), _ => null,
                Proxy<IClipboardContext<TakeOffSetItemViewModel, TakeOffSetClipboardModel[]>>(_ => null), null, Proxy<IActivationContextExecuter>(_ => null), null);
            var action = new ViewTakeOffCalculationsAction(_broker, Proxy<ISecurityProvider>(i => i.Method.ReturnType == typeof(bool) ? (object)true : null), null);
            // Gives the action the screen's lock scope, so the screen's focus messages reach it.
            action.SetLockScope(screen.LockScope);
            var state = new RibbonActionStateContext();
            state.UpdateMyOwnerIsReady(true);
            state.UpdateMyScopeIsActive(true);
            action.SetRibbonActionStateContext(state);
            // Answers the screen's ribbon-action request with a button wrapping the action,
            // captioned Take Off, so the double click finds it through the broker.
            var ribbon = new Answer<GetRibbonActionScopedClientRequest>(r => r.RibbonAction = new ButtonItem(new RibbonActionContextElement(0, action, "Take Off", null)));
            // Records the view request without opening anything.
            var views = new Answer<ViewClientRequest>(_ => { });
            _broker.Subscribe(action);
            _broker.Subscribe(ribbon);
            _broker.Subscribe(views);

            // As the grid's CurrentItem binding sets it.
            screen.FocusedItem = slab;
            // The broker hands the message to the action in the background.
            Assert.True(SpinWait.SpinUntil(() => action.CanExecute, 30000), string.Join(";", action.CanExecuteFailedReasons));
            // Drains the returned sequence so each of its steps runs. The loop body is empty
            // because only the side effects matter.
            foreach (var _ in screen.GridEnterPressedOrDoubleClick(null))
            {
            }

            // The null-conditional makes a missing request fail this assertion rather than throw a
            // NullReferenceException.
            Assert.Equal(typeof(TakeOffViewModel), views.Request?.ViewModelType);
            // The request's takeOffSetId parameter must carry the focused set's id.
            Assert.Equal(slab.Id, views.Request.Parameters.Single(p => p.Name == "takeOffSetId").Value);
            // Keeps the subscribed action reachable until the assertions are done.
            GC.KeepAlive(action);
        }

        /// <summary>
        /// The metric calculation sheet's ribbon, built for the sheet from its actions as
        /// ActionsModule registers them, has Italicize and Underline; Italicize run on the line
        /// selected on the grid sets that line's italics.
        /// </summary>
        [Fact]
        public void MetricSheetRibbonHasItalicizeAndUnderlineAndItalicizeSetsTheSelectedLinesItalics()
        {
            // A single line, Floor with expression 2*3, whose flags are all false, so it starts
            // without italics.
            var sheet = new MetricCalculationSheetDataModel { Lines = new[] { new MetricCalculationSheetLineDto(Guid.NewGuid(), 1, "Floor", null, "2*3", false, false, false, null) } };
            // The metric provider answers a model holding this sheet for any call, and lines are
            // wrapped by a plain line view model.
            var screen = new CalculationSheetViewModel(_broker, null, Proxy<IMetricProvider>(_ => new MetricDataModel { CalculationSheet = sheet }), null,
                line => new MetricCalculationSheetLineViewModel(line), null, null, null, Guid.NewGuid());
            // Drains Initialize so the sheet's lines are loaded into Items.
            foreach (var _ in screen.Initialize())
            {
            }

            // The metadata holds each action's shortcut, which Mono's KeyConverter can't name.
            ClientCompositionTests.NameKeysWithoutMonosKeyConverter();
            // The private static metadata method of ActionsModule is reached by reflection, so the
            // actions carry the same metadata the application gives them.
            var metadata = typeof(ActionsModule).GetMethod("GetMetadataForRibbonAction", BindingFlags.NonPublic | BindingFlags.Static);
            var builder = new ContainerBuilder();
            builder.RegisterSource(new InterfaceMetadataRegistrationSource());
            // Concrete types from the ribbon builder's assembly, or from the operations'
            // namespace, are resolved without being registered.
            builder.RegisterSource(new AnyConcreteTypeNotAlreadyRegisteredSource(t => t.Assembly == typeof(RibbonBuilderService).Assembly || t.Namespace == typeof(SetLineItalicsOperation).Namespace));
            foreach (var action in new[] { typeof(IsItalicsAction), typeof(IsUnderlinedAction) })
            {
                // Each action is registered as an IRibbonAction with the metadata the module
                // method returns for its type.
                builder.RegisterType(action).As<IRibbonAction>().WithMetadata((IEnumerable<KeyValuePair<string, object>>)metadata.Invoke(null, new object[] { action }));
            }

            builder.RegisterType<RibbonBuilderService>().As<IRibbonBuilderService>();
            // The test's own broker, so resolved actions and the screen talk on one broker.
            builder.RegisterInstance(_broker).As<IClientEventBroker>();
            builder.Register(_ => Proxy<ISecurityProvider>(i => i.Method.ReturnType == typeof(bool) ? (object)true : null));
            builder.Register(_ => Proxy<IProductEditionProvider>(_ => Editions.PLATINUM));
            builder.Register(_ => Proxy<IUsageLog>(_ => null));
            var state = new RibbonActionStateContext();
            state.UpdateMyOwnerIsReady(true);
            state.UpdateMyScopeIsActive(true);
            // The container is disposed when the method ends.
            using var container = builder.Build();

            // Flattens categories, pages and groups into the ribbon's items in order.
            var items = container.Resolve<IRibbonBuilderService>().BuildRibbon(screen, state).Categories
                .SelectMany(c => c.Pages).SelectMany(p => p.Groups).SelectMany(g => g.Items).ToList();
            Assert.Equal(new[] { "Italicize", "Underline" }, items.Select(i => i.Caption));

            // Index 0 is Italicize, as the caption check above has shown.
            var italicize = (IsItalicsAction)items[0].Action;
            _broker.Subscribe(italicize);
            // The screen is subscribed so it receives the action's request to set italics on its
            // selected lines.
            _broker.Subscribe(screen);
            // As the grid's SelectedItems binding fills them.
            screen.SelectedItems.Add(screen.Items[0]);
            // Waits up to 30 seconds for the background selection message to enable the action. On
            // failure it reports the action's reasons.
            Assert.True(SpinWait.SpinUntil(() => italicize.CanExecute, 30000), string.Join(";", italicize.CanExecuteFailedReasons));
            italicize.OnExecute();

            // The selected line, Items[0], now has italics.
            Assert.True(screen.Items[0].IsItalics);
        }

        /// <summary>
        /// Answers a request and keeps it.
        /// </summary>
        private sealed class Answer<T> : IHandle<T> where T : ClientRequestBase
        {
            /// <summary>
            /// Builds the answer to each request this handler receives.
            /// </summary>
            private readonly Action<T> _answer;

            public Answer(Action<T> answer) => _answer = answer;

            public T Request { get; private set; }

            /// <summary>
            /// Runs the answer first, so Request is kept only when the answer returned normally.
            /// The request is then marked handled.
            /// </summary>
            public void Handle(T message)
            {
                _answer(message);
                Request = message;
                message.IsHandled = true;
            }
        }
    }
}
