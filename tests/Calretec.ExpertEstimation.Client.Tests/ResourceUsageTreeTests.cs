using System;
using System.Collections.Generic;
using System.Linq;
using Autofac;
using Castle.DynamicProxy;
using Calretec.ExpertEstimation.Client.Modules;
using Calretec.ExpertEstimation.Client.Providers;
using Calretec.ExpertEstimation.Client.ViewModels.ResourceUsageTree;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests.UsageTree;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker.Interceptors;
using Calretec.ExpertEstimation.ClientInfrastructure.Models;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.CostEstimate;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.CostSchedule;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.Resources;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers.Interfaces;
using Calretec.ExpertEstimation.ClientInfrastructure.UsageTree;
using Calretec.ExpertEstimation.Dtos.CostSchedules;
using Calretec.ExpertEstimation.Dtos.CostSchedules.Entities;
using Calretec.ExpertEstimation.WebServices.Resource;
using Calretec.ExpertEstimation.Enums;
using Xunit;

namespace Calretec.ExpertEstimation.Client.Tests
{
    public class ResourceUsageTreeTests
    {
        private static readonly ProxyGenerator Generator = new ProxyGenerator();

        [Fact]
        public void TheReportsTreeRequestFindsAResourceOnTheEstimateLineOfAScheduleItem()
        {
            var projectId = Guid.NewGuid();
            var cement = new ResourceModel(projectId, new ResourceDto { Id = Guid.NewGuid(), Name = "Cement", ResourceType = ResourceType.Material }, false);
            var sand = new ResourceModel(projectId, new ResourceDto { Id = Guid.NewGuid(), Name = "Sand", ResourceType = ResourceType.Material }, false);
            // Line 4 of a 5 m3 slab's estimate (which represents a rate) uses 2 of cement per m3.
            var line = new CostEstimateLineSummaryDto { Id = Guid.NewGuid(), LineNumber = 4, ResourceId = cement.Id, ResourceQuantity = 2m, Description = "Cement" };
            // A direct cost schedule item of 5 m3, carrying both its resource usage and its
            // estimate summary.
            var slab = new DirectCostScheduleItemDataModel(new DirectCostScheduleItemEntityDto { Id = Guid.NewGuid(), LineNumber = 7, Description = "Slab", Quantity = 5m })
            {
                // Cement usage is 10, which is the item's 5 m3 × 2 per m3 on its estimate line.
                ResourceUsage = new ResourceUsageDataModel(new Dictionary<Guid, decimal> { { cement.Id, 10m } }, null),
                CostEstimateSummary = new CostEstimateSummaryModel(new CostEstimateSummaryDto { CostEstimateRepresents = EstimateRepresents.Rate, CostEstimateLineSummaries = { line } })
            };

            // The broker is created outside the container so the test can subscribe the handler
            // and publish to it directly.
            var broker = new ClientEventBroker(new IMessageInterceptor[0]);
            var builder = new ContainerBuilder();
            builder.RegisterModule<UsageTreeModule>();
            builder.RegisterInstance(broker).As<IClientEventBroker>();
            // The resource provider lists both resources and maps each id to its model.
            builder.RegisterInstance(Provider<IResourceProvider>(
                (nameof(IResourceProvider.GetLocalResources), new[] { cement, sand }),
                (nameof(IResourceProvider.GetLocalResourcesById), new Dictionary<Guid, ResourceModel> { { cement.Id, cement }, { sand.Id, sand } })));
            // Property getters are intercepted by their accessor names, so get_Items and
            // get_ItemsById answer the Items and ItemsById properties.
            builder.RegisterInstance(Provider<IDirectCostScheduleProvider>(
                ("get_Items", new[] { slab }),
                ("get_ItemsById", new Dictionary<Guid, DirectCostScheduleItemDataModel> { { slab.Id, slab } })));
            builder.RegisterInstance(Provider<IOverheadCostScheduleProvider>(("get_Items", new OverheadCostScheduleItemDataModel[0])));
            // Providers with no answers return null or a default value for every member.
            builder.RegisterInstance(Provider<IMatrixProvider>());
            builder.RegisterInstance(Provider<IQuotationComparisonProvider>());
            builder.RegisterInstance(Provider<ISubcontractorComparisonProvider>());
            builder.RegisterInstance(Provider<ICostEstimateProvider>());
            using (var container = builder.Build())
            {
                // The client subscribes every handler it makes (ClientInfrastructureModule); the
                // handler is made with the container.
                broker.Subscribe(container.Resolve<ResourceUsageTreeClientRequestHandler>());

                var request = new ResourceUsageTreeClientRequest(null, false);
                // The tree is read right after publishing, so the handler must fill UsageTree
                // within the publish call.
                broker.PublishClientRequest(request);

                Assert.Equal(new[] { "Cement", "Sand" }, request.UsageTree.ChildNodes.Select(n => n.Model.Name));
                var cementNode = request.UsageTree.ChildNodes[0];
                Assert.Equal(UsageTreeNodeType.Resource, cementNode.Model.NodeType);
                // The resource node carries the usage total of 10.
                Assert.Equal(10m, cementNode.Model.CumulativeTotalQuantity);
                var scheduleNode = Assert.Single(cementNode.ChildNodes);
                // Below each resource, nodes follow the path schedule, then item, then estimate
                // line.
                Assert.Equal("Direct Cost Schedule", scheduleNode.Model.Name);
                var itemNode = Assert.Single(scheduleNode.ChildNodes);
                Assert.Equal(slab.Id, itemNode.Model.EntityId);
                var lineNode = Assert.Single(itemNode.ChildNodes);
                Assert.Equal(line.Id, lineNode.Model.EntityId);
                // The line node's quantity is the 10 used on the item, not the line's 2 per m3.
                Assert.Equal(10m, lineNode.Model.NodeQuantity);
                // Sand still appears as a node, with no children.
                Assert.Empty(request.UsageTree.ChildNodes[1].ChildNodes);
            }
        }

        /// <summary>
        /// A provider answering the given members with the given values (other members: nothing).
        /// </summary>
        private static T Provider<T>(params (string Member, object Value)[] answers) where T : class
            => Generator.CreateInterfaceProxyWithoutTarget<T>(new Answer(answers.ToDictionary(a => a.Member, a => a.Value)));

        /// <summary>
        /// Lookup is by method name alone, so every overload with a given name gets the same
        /// answer.
        /// </summary>
        private sealed class Answer : IInterceptor
        {
            private readonly Dictionary<string, object> _answers;

            public Answer(Dictionary<string, object> answers) => _answers = answers;

            public void Intercept(IInvocation invocation)
            {
                var returnType = invocation.Method.ReturnType;
                // Without an answer, value types get their default value and reference types get
                // null. The void check is needed because Activator.CreateInstance cannot create an
                // instance of void.
                invocation.ReturnValue = _answers.TryGetValue(invocation.Method.Name, out var value)
                    ? value
                    : returnType.IsValueType && returnType != typeof(void) ? Activator.CreateInstance(returnType) : null;
            }
        }
    }
}
