/*
 * Exercises three defines screens. The managed defines test resolves real services from an Autofac
 * container that ClientContainer builds against the ServerFixture's server. It registers the view
 * models and a security provider proxy in a child lifetime scope. It then reads the saved define
 * back by opening a second screen. The other two tests build their screens by hand over
 * DynamicProxy interfaces, whose lambdas answer calls or record the requests sent. xUnit shares
 * the fixture across the class, and each test gets its own class instance and so its own
 * container, which Dispose releases.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.ServiceModel;
using Autofac;
using Caliburn.Micro;
using Castle.DynamicProxy;
using Calretec.ExpertEstimation.Client.Features.Locking.Behaviours;
using Calretec.ExpertEstimation.Client.Providers;
using Calretec.ExpertEstimation.Client.ViewModels.CostEstimates.QuestionDefines;
using Calretec.ExpertEstimation.Client.ViewModels.CostEstimates.QuestionDefines.Actions.GroupResource;
using Calretec.ExpertEstimation.Client.ViewModels.GlobalDefines.UsageTree;
using Calretec.ExpertEstimation.Client.ViewModels.ManagedDefines;
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests.ManagedDefines;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker.Interceptors;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.CostSchedule;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.GlobalDefines;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.Resources;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers.Interfaces;
using Calretec.ExpertEstimation.Dtos.CostEstimates;
using Calretec.ExpertEstimation.Dtos.CostEstimates.Query;
using Calretec.ExpertEstimation.Dtos.CostSchedules.Entities;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Calretec.ExpertEstimation.WebServices.CostEstimate;
using Calretec.ExpertEstimation.WebServices.ProjectManagement;
using Calretec.ExpertEstimation.WebServices.ResourceCalculationTemplate;
using Calretec.ExpertEstimation.WebServices.Shared;
using Xunit;

namespace Calretec.ExpertEstimation.Client.Tests
{
    /// <summary>
    /// The managed defines and cost estimate define screens, built by the container from the
    /// client's service registrations (ClientContainer) against a copy of the server.
    /// </summary>
    public class DefinesAndEstimateScreensTests : IClassFixture<ServerFixture>, IDisposable
    {
        private static readonly ProxyGenerator Generator = new ProxyGenerator();
        /// <summary>
        /// Built anew for each test, since xUnit creates a class instance per test.
        /// </summary>
        private readonly IContainer _container;
        private readonly List<IClientChannel> _subscriptionChannels = new List<IClientChannel>();

        public DefinesAndEstimateScreensTests(ServerFixture fixture)
        {
            // If the fixture could not start the server, this fails at once and shows the server's
            // output as the message.
            Assert.True(fixture.Started, fixture.Server.Output);
            _container = ClientContainer.Build(fixture.Server.BaseAddress, _subscriptionChannels);
        }

        public void Dispose() => _container.Dispose();

        /// <summary>
        /// A define added on the calculation sheet's managed defines screen is saved to the
        /// template on the server and shown by the screen when it is opened again.
        /// </summary>
        [Fact]
        public void ResourceCalculationSheetManagedDefinesAreSavedToTheTemplateAndReadBack()
        {
            // Each run works on a newly created project, so the template added next starts with no
            // defines and Assert.Empty holds on a server shared between tests.
            _container.Resolve<ICurrentProject>().Id = _container.Resolve<IProjectManagementCommandService>()
                .CreateNewProject(new CreateNewProjectRequest { ProjectDto = new CreateProjectDto { ProjectName = "Defines" } }).ProjectId;
            var templateId = _container.Resolve<IResourceCalculationTemplateCommandService>()
                .AddResourceCalculationTemplate(new AddResourceCalculationTemplateRequest()).NewTemplate.Id;
            // The child scope registers both view models and a security provider proxy that
            // answers null or the default to every call; disposing the scope releases whatever it
            // resolved.
            using (var scope = _container.BeginLifetimeScope(b =>
                   {
                       b.RegisterType<ResourceCalculationSheetManagedDefinesViewModel>();
                       b.RegisterType<ManagedDefineViewModel>();
                       b.RegisterInstance(Generator.CreateInterfaceProxyWithoutTarget<ISecurityProvider>(new Answers(_ => null)));
                   }))
            {
                // Each call resolves a new screen; the named templateId parameter tells the
                // constructor which template to read.
                ResourceCalculationSheetManagedDefinesViewModel Open()
                {
                    var opened = scope.Resolve<ResourceCalculationSheetManagedDefinesViewModel>(new NamedParameter("templateId", templateId));
                    ((IActivate)opened).Activate();
                    // The defines are read once the screen has opened.
                    Assert.True(SpinWait.SpinUntil(() => opened.IsReady, 30000));
                    // SpinUntil returns false after 30 seconds, which fails the assert instead of
                    // hanging the test.
                    return opened;
                }

                var screen = Open();
                Assert.Empty(screen.Items);
                // The define is added straight to Items under the screen's lock scope, with value
                // 4 and order number 1.
                screen.Items.Add(new ManagedDefineViewModel(screen.LockScope, new ManagedDefineDto { Name = "Crew", Value = 4m, OrderNumber = 1 }));

                // The screen handles the save request directly under its own lock scope, and
                // IsHandled shows the request was taken.
                var save = new SaveManagedDefinesClientRequest(screen.LockScope);
                screen.Handle(save);

                Assert.True(save.IsHandled);
                // A second, newly opened screen reads the template from the server, so the single
                // (Crew, 4) pair proves the define was saved there and not just kept in the first
                // screen's list.
                Assert.Equal(new[] { ("Crew", 4m) }, Open().Items.Select(d => (d.Name, d.Value)));
            }
        }

        /// <summary>
        /// The question defines of a group resource are read by the resource's name, and the
        /// screen's save action saves them for the resource the screen shows.
        /// </summary>
        [Fact]
        public void GroupResourceQuestionDefinesSaveActionSavesForTheScreensResource()
        {
            // This screen is built by hand over proxies, so the class's container and server are
            // not used.
            var broker = new ClientEventBroker(new IMessageInterceptor[0]);
            var resource = new ResourceModel { Id = Guid.NewGuid(), Name = "Formwork crew" };
            // Every resource provider call writes the resource into argument 1, which DynamicProxy
            // passes back when that parameter is by reference, and answers true; this is the only
            // way the screen can learn the resource's name from its Id.
            var resources = Proxy<IResourceProvider>(i =>
            {
                i.Arguments[1] = resource;
                return true;
            });
            GetQuestionDefinesForGroupResourceRequest asked = null;
            // The query is recorded, and version hash 7 with one define named Height is returned.
            var queries = Proxy<ICostEstimateQueryService>(i =>
            {
                asked = (GetQuestionDefinesForGroupResourceRequest)i.Arguments[0];
                return new GetQuestionDefinesForGroupResourceResponse
                {
                    QuestionDefines = new QuestionDefineListDto { VersionHash = 7, QuestionDefines = { new QuestionDefineDto { Name = "Height", OrderNumber = 1 } } }
                };
            });
            SaveQuestionDefinesForGroupResourceRequest sent = null;
            var commands = Proxy<ICostEstimateCommandService>(i =>
            {
                sent = (SaveQuestionDefinesForGroupResourceRequest)i.Arguments[0];
                return new SaveQuestionDefinesForGroupResourceResponse();
            });
            // The screen gets only the resource's Id; the factory turns each DTO read into a
            // QuestionDefineViewModel, and the lock behaviour proxy answers null.
            var screen = new GroupResourceEstimateQuestionDefinesViewModel(resource.Id, broker, null, queries, resources,
                (scope, dto) => new QuestionDefineViewModel(scope, dto), Proxy<IViewModelLockBehaviour>(_ => null));
            broker.Subscribe(screen);
            // Setting the lock scope ties the action to this screen; its last two dependencies are
            // null.
            var action = new SaveGroupResourceQuestionDefinesAction(broker, commands, queries, null, null);
            action.SetLockScope(screen.LockScope);

            // Cancelling an edit reads the defines from the server again.
            screen.Handle(new ChangeIsEditingClientRequest(screen.LockScope, ChangeIsEditingReason.CancelEdit));
            // DoSave calls the command proxy before it returns, so sent holds the resource's Id
            // along with the defines read, version hash included.
            Assert.True(action.DoSave());

            Assert.Equal("Formwork crew", asked.GroupResourceName);
            Assert.Equal(resource.Id, sent.GroupResourceId);
            Assert.Equal((7, "Height"), (sent.QuestionDefineList.VersionHash, sent.QuestionDefineList.QuestionDefines.Single().Name));
            // Keeps the screen from being collected before the asserts.
            GC.KeepAlive(screen);
        }

        /// <summary>
        /// The usage tree puts under each global define the schedule items whose formulas used it
        /// as a global define (not a managed define of the same name).
        /// </summary>
        [Fact]
        public void GlobalDefineUsageTreeShowsTheScheduleItemsThatUseEachGlobalDefine()
        {
            // span is created once, outside the lambda, so its Id is the one that the item node's
            // ParentId is compared with.
            var span = new GlobalDefineDataModel { Name = "Span" };
            // Every call on the defines provider returns span together with a new Bays define, and
            // nothing references Bays.
            var defines = Proxy<IGlobalDefinesProvider>(_ => new IGlobalDefineDataModel[] { span, new GlobalDefineDataModel { Name = "Bays" } });
            // Each item references a define named Span with value 12; the items differ only in the
            // scope of that reference.
            DirectCostScheduleItemDataModel Direct(string itemNumber, DefinedValueType scope) =>
                new DirectCostScheduleItemDataModel(new DirectCostScheduleItemEntityDto { Id = Guid.NewGuid(), ItemNumber = itemNumber })
                {
                    ReferencedDefines = { { "Span", new ReferencedDefineDto(scope, "Span", "", "", 12m) } }
                };
            // Item 1.1 uses Span as a global define and 1.2 as a managed define, so only 1.1 may
            // appear under Span.
            var direct = Proxy<IDirectCostScheduleProvider>(_ => new[] { Direct("1.1", DefinedValueType.GlobalDefine), Direct("1.2", DefinedValueType.ManagedDefine) });
            // No overhead items, so every node below a define comes from a direct item.
            var overhead = Proxy<IOverheadCostScheduleProvider>(_ => new OverheadCostScheduleItemDataModel[0]);
            var screen = new GlobalDefineUsageTreeViewModelViewModel(new ClientEventBroker(new IMessageInterceptor[0]), null, defines, direct, overhead);

            // Called directly, so the nodes are filled without the screen being activated.
            screen.PopulateData();

            // Both defines are roots with an empty parent Id, listed as Bays then Span even though
            // the provider lists Span first; 1.1 hangs under span and 1.2 appears nowhere.
            Assert.Equal(new[] { ("Bays", Guid.Empty), ("Span", Guid.Empty), ("1.1", span.Id) }, screen.Nodes.Select(n => (n.Name, n.ParentId)));
        }

        /// <summary>
        /// Each proxy's behaviour is given by the answer lambda, which sees the call's IInvocation.
        /// </summary>
        private static T Proxy<T>(Func<IInvocation, object> answer) where T : class =>
            Generator.CreateInterfaceProxyWithoutTarget<T>(new Answers(answer));
    }
}
