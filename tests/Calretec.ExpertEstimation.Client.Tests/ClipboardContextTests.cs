/*
 * Checks the client's grid clipboard contexts against a running server fixture. Build registers,
 * in each lifetime scope, every non-abstract class of the client assembly that implements a closed
 * IClipboardContext<,>, beside an in-memory clipboard and a given resource provider. The first
 * test collects every clipboard context that some constructor asks for and resolves each one in a
 * scope. The second copies estimate lines through the resolved context and reads the result back
 * from MemoryClipboard. The third builds the to-do list context by hand with one paste strategy,
 * and ListItems answers the broker's request for the list it pastes into.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.ServiceModel;
using Autofac;
using Autofac.Features.Metadata;
using Caliburn.Micro;
using Castle.DynamicProxy;
using Calretec.ExpertEstimation.Client.Features.CopyPaste;
using Calretec.ExpertEstimation.Client.HelperServices.CostEstimates;
using Calretec.ExpertEstimation.Client.Infrastructure.Clipboard;
using Calretec.ExpertEstimation.Client.Providers;
using Calretec.ExpertEstimation.Client.Providers.CostSchedule;
using Calretec.ExpertEstimation.Client.ViewModels.CostEstimates;
using Calretec.ExpertEstimation.Client.ViewModels.TodoList;
using Calretec.ExpertEstimation.Client.ViewModels.TodoList.CopyPasteStrategies;
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker.Interceptors;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.CostEstimate;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.Resources;
using Calretec.ExpertEstimation.ClipboardModel;

using Calretec.ExpertEstimation.Dtos.CostEstimates;
using Calretec.ExpertEstimation.WebServices.ProjectManagement;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Calretec.ExpertEstimation.WebServices.Resource;
using Xunit;

namespace Calretec.ExpertEstimation.Client.Tests
{
    /// <summary>
    /// IClassFixture gives every test of the class the same ServerFixture instance, so one server
    /// serves all three tests.
    /// </summary>
    public class ClipboardContextTests : IClassFixture<ServerFixture>
    {
        /// <summary>
        /// A single shared generator, so proxies of the same interface reuse one generated proxy
        /// type.
        /// </summary>
        private static readonly ProxyGenerator Generator = new ProxyGenerator();
        private readonly ServerFixture _fixture;

        public ClipboardContextTests(ServerFixture fixture)
        {
            _fixture = fixture;
            // Runs before each test, so a server that failed to start fails every test and shows
            // its output as the message.
            Assert.True(fixture.Started, fixture.Server.Output);
        }

        /// <summary>
        /// The client's registrations of the grid clipboard contexts (FeaturesModule: every
        /// context class of the client, one per screen scope) over the client classes Mono can
        /// load (it can't scan the client assembly, see ClientContainer).
        /// </summary>
        private IContainer Build(IResourceProvider resourceProvider, out MemoryClipboard clipboard)
        {
            // The out parameter is copied to a local because C# does not allow a lambda to capture
            // an out parameter.
            var memoryClipboard = clipboard = new MemoryClipboard();
            return ClientContainer.Build(_fixture.Server.BaseAddress, new List<IClientChannel>(), builder =>
            {
                // AsClosedTypesOf registers each class under every closed IClipboardContext<,> it
                // implements, and InstancePerLifetimeScope gives one instance per scope; the tests
                // therefore resolve contexts from a scope they begin.
                builder.RegisterTypes(ClientContainer.LoadableTypes(typeof(CostEstimateLineClipboardContext).Assembly))
                    .Where(t => !t.IsAbstract)
                    .AsClosedTypesOf(typeof(IClipboardContext<,>))
                    .InstancePerLifetimeScope();
                // Registered as an instance so the test holds the same object the contexts write
                // to, and can read back what was copied.
                builder.RegisterInstance(memoryClipboard).As<IClipboardManager>();
                builder.RegisterInstance(resourceProvider).As<IResourceProvider>();
                builder.RegisterType<UserColumnsProvider>().As<IUserColumnsProvider>().SingleInstance();
                builder.RegisterType<CostEstimateClientHelperService>().As<ICostEstimateClientHelperService>();
            });
        }

        /// <summary>
        /// The ribbon creates its actions through the container when a screen shows them: every
        /// grid clipboard context that an action's (or a screen's) constructor asks for resolves
        /// in a screen's scope.
        /// </summary>
        [Fact]
        public void EveryClipboardContextARibbonActionAsksForResolves()
        {
            // ConstructorParameterTypes yields the types each constructor asks for, and only
            // closed IClipboardContext<,> ones are kept; Distinct resolves a context asked for by
            // several screens or actions only once.
            var contextTypes = ClientContainer.LoadableTypes(typeof(CostEstimateLineClipboardContext).Assembly)
                .SelectMany(ConstructorParameterTypes)
                .Where(t => t.IsGenericType && t.GetGenericTypeDefinition() == typeof(IClipboardContext<,>))
                .Distinct()
                .ToArray();

            // The resource provider is a target-less proxy whose answers come from a function
            // returning null. Resolving needs no resources, and the out clipboard is discarded.
            using (var container = Build(Generator.CreateInterfaceProxyWithoutTarget<IResourceProvider>(new Answers(_ => null)), out _))
            using (var scope = container.BeginLifetimeScope())
            {
                // Guards the scan. If types stopped loading, the list would be empty and
                // Assert.All would pass with nothing checked; the message lists the names that
                // were found.
                Assert.True(contextTypes.Length > 30, string.Join(", ", contextTypes.Select(t => t.Name)));
                Assert.All(contextTypes, t => Assert.NotNull(scope.Resolve(t)));
            }
        }

        /// <summary>
        /// Copied cost estimate lines go to the clipboard as a copied cost estimate, with the
        /// server's clipboard model of the resource they use, under the CostEstimate format that
        /// the schedule grids paste; the estimate grid itself has no paste strategy for lines.
        /// </summary>
        [Fact]
        public void CopiedCostEstimateLinesArePastableAsACostEstimateWithTheirResources()
        {
            var cement = new ResourceModel { Id = Guid.NewGuid(), Name = "CEMENT" };
            // Only GetLocalResourcesById gets an answer, a map holding cement; every other call on
            // the provider gets null.
            var resources = Generator.CreateInterfaceProxyWithoutTarget<IResourceProvider>(
                new Answers(i => i.Method.Name == nameof(IResourceProvider.GetLocalResourcesById) ? new Dictionary<Guid, ResourceModel> { { cement.Id, cement } } : null));
            using (var container = Build(resources, out var clipboard))
            using (var scope = container.BeginLifetimeScope())
            {
                // A fresh project on the fixture server, made current, so the resource added next
                // and the copy both belong to it.
                var projectId = container.Resolve<IProjectManagementCommandService>()
                    .CreateNewProject(new CreateNewProjectRequest { ProjectDto = new CreateProjectDto { ProjectName = "Weir" } }).ProjectId;
                container.Resolve<ICurrentProject>().Id = projectId;
                // The server holds cement under the same id as the provider's model, so the copy
                // can include the server's clipboard model of that resource.
                var added = container.Resolve<IResourceCommandService>().AddResourceWithDto(new AddResourceWithDtoRequest
                {
                    NewResource = new ResourceDto { Id = cement.Id, Name = cement.Name, ResourceType = ResourceType.Material, ProjectId = projectId }
                });
                // The server's output is the message, so a refused add shows why.
                Assert.True(added.Success, _fixture.Server.Output);
                // Passed out of order: line number 2 first, line number 1 second.
                var lines = new[]
                {
                    Line(2, "Pour", null),
                    Line(1, "Cement", cement.Id)
                };
                // Resolved from the scope, because the contexts are registered per lifetime scope.
                var context = scope.Resolve<IClipboardContext<CostEstimateLineViewModel, CostEstimateDetailsClipboardModel>>();

                context.Copy(lines);

                // The static helper reads the memory clipboard, so this proves a schedule grid
                // would find something to paste.
                Assert.True(CostEstimatePasteClipboardHelpers.CanPaste(clipboard));
                var copied = clipboard.GetDataOfTypeEx<CostEstimateClipboardModel>(ClipboardDataFormats.CostEstimate.ToString());
                Assert.Equal(new[] { "Cement", "Pour" }, copied.CostEstimate.Lines.Select(l => l.Name));
                Assert.Equal(cement.Id, copied.CostEstimate.Lines[0].ResourceId);
                // Only one resource model is copied, because "Pour" has no resource id.
                Assert.Equal(new[] { "CEMENT" }, copied.ResourceScheduleDetails.Resources.Select(r => r.Name));
                // The context that copied the lines refuses to paste them back into the estimate
                // grid.
                Assert.False(context.CanPaste(new PasteData<CostEstimateLineViewModel> { Format = ClipboardDataFormats.CostEstimate }));
            }
        }

        /// <summary>
        /// The to-do list's paste goes through the strategy registered for its grid and its
        /// ToDoListItem format: copied items are added to the list as new items; a format the
        /// list has no strategy for is refused.
        /// </summary>
        [Fact]
        public void CopiedToDoItemsArePastedIntoTheListByItsStrategy()
        {
            // A broker with no interceptors; the strategy, the context and ListItems all share it.
            var broker = new ClientEventBroker(new IMessageInterceptor[0]);
            var clipboard = new MemoryClipboard();
            var strategy = new PasteToDoListItems(broker, clipboard, item => new TodoListItemViewModel(item));
            var context = new TodoListClipboardContext(new[]
            {
                new Meta<IPasteStrategy, IPasteMetadata>(strategy,
                    new PasteStrategyAttribute(ClipboardDataFormats.ToDoListItem) { PasteDataType = typeof(PasteData<TodoListItemViewModel>) })
            }, clipboard, broker);
            var list = new ListItems();
            // Without this subscriber, no one would answer the strategy's request for the list to
            // paste into.
            broker.Subscribe(list);

            context.Copy(new[] { new TodoListItemViewModel { Description = "Check rates", Priority = 2 } });
            var paste = new PasteData<TodoListItemViewModel> { Format = ClipboardDataFormats.ToDoListItem };
            Assert.True(context.CanPaste(paste));
            context.Paste(paste);

            // Assert.Single fails unless the paste added exactly one item.
            var pasted = Assert.Single(list.Items);
            // Description and priority survive the copy and paste.
            Assert.Equal(("Check rates", 2), (pasted.Description, pasted.Priority));
            // Resource format has no strategy among the context's metadata, so CanPaste is false.
            Assert.False(context.CanPaste(new PasteData<TodoListItemViewModel> { Format = ClipboardDataFormats.Resource }));
        }

        /// <summary>
        /// Plays the list screen. It answers the broker's request for the line items with its own
        /// collection and marks the request handled.
        /// </summary>
        private sealed class ListItems : IHandle<GetLineItemsClientRequest<TodoListItemViewModel>>
        {
            public BindableCollectionEx<TodoListItemViewModel> Items { get; } = new BindableCollectionEx<TodoListItemViewModel>();

            public void Handle(GetLineItemsClientRequest<TodoListItemViewModel> message)
            {
                message.Items = Items;
                message.IsHandled = true;
            }
        }

        /// <summary>
        /// Empty for a class Mono can't load (one built on WPF types).
        /// </summary>
        private static IEnumerable<Type> ConstructorParameterTypes(Type type)
        {
            // GetConstructors or GetParameters can throw TypeLoadException for a class whose types
            // can't load.
            try
            {
                // Abstract classes give no types. ToArray forces GetParameters to run inside the
                // try; a lazy Select would throw later, outside the catch.
                return type.IsAbstract
                    ? Type.EmptyTypes
                    : type.GetConstructors().SelectMany(c => c.GetParameters()).Select(p => p.ParameterType).ToArray();
            }
            catch (TypeLoadException)
            {
                return Type.EmptyTypes;
            }
        }

        /// <summary>
        /// Each call gets a new line Id; only the line number, name and resource id vary between
        /// the lines the tests build.
        /// </summary>
        private static CostEstimateLineViewModel Line(int lineNumber, string name, Guid? resourceId) =>
            new CostEstimateLineViewModel(Guid.Empty, new CostEstimateLineDataModel(new CostEstimateLineDto
            {
                Id = Guid.NewGuid(), LineNumber = lineNumber, Name = name, ResourceId = resourceId, Formula = "2"
            }), CostEstimateCalculationMode.Quantity, false, false, null);

        /// <summary>
        /// The clipboard as the client's clipboard manager keeps it (the WPF clipboard is not
        /// there under Mono): the formats last set.
        /// </summary>
        internal sealed class MemoryClipboard : IClipboardManager, IClipboardDataObject
        {
            /// <summary>
            /// SetClipboardData replaces the whole dictionary, so formats from an earlier copy are
            /// gone after the next one.
            /// </summary>
            private Dictionary<string, object> _data = new Dictionary<string, object>();

            /// <summary>
            /// The manager is its own data object, so what was set is what is read.
            /// </summary>
            public IClipboardDataObject GetCurrentClipboardContents() => this;

            /// <summary>
            /// Keeps the caller's dictionary itself rather than a copy of it.
            /// </summary>
            public void SetClipboardData(Dictionary<string, object> clipboardData) => _data = clipboardData;

            public string[] GetFormats() => _data.Keys.ToArray();

            public void UpdateCache(Dictionary<string, object> dataCache, string[] formats)
            {
            }

            /// <summary>
            /// A format that is not present reads as null rather than throwing.
            /// </summary>
            public object GetData(string format) => _data.TryGetValue(format, out var data) ? data : null;

            public bool GetDataPresent(string format) => _data.ContainsKey(format);

            public string GetDataOfTypeString(string format) => GetData(format) as string;

            /// <summary>
            /// The `as` cast gives null both when the format is absent and when its data is of
            /// another type.
            /// </summary>
            public T GetDataOfTypeEx<T>(string format) where T : class, IAmAClipboardModel => GetData(format) as T;
        }
    }
}
