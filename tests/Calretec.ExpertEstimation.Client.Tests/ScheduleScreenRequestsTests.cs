/*
 * Checks that the overhead cost schedule screen answers next-item and previous-item requests by
 * line number, not by the order in which the provider holds its items. The provider is a Castle
 * proxy whose interceptor answers only the Items getter. The requests are published on a broker
 * with no interceptors, and each request is read back after publishing.
 */
using System;
using System.Linq;
using Castle.DynamicProxy;
using Calretec.ExpertEstimation.Client.Infrastructure.Events.Requests.CostSchedule;
using Calretec.ExpertEstimation.Client.ViewModels.CostSchedules.Overhead;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker.Interceptors;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.CostSchedule;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers.Interfaces;
using Calretec.ExpertEstimation.Dtos.CostSchedules.Entities;
using Xunit;

namespace Calretec.ExpertEstimation.Client.Tests
{
    public class ScheduleScreenRequestsTests
    {
        /// <summary>
        /// The overhead schedule's items as its provider holds them (the provider's other members
        /// are not used by the screen).
        /// </summary>
        private sealed class ItemsOnly : IInterceptor
        {
            private readonly OverheadCostScheduleItemDataModel[] _items;

            public ItemsOnly(OverheadCostScheduleItemDataModel[] items) => _items = items;

            public void Intercept(IInvocation invocation)
            {
                // Matches the Items property's getter. Every other call leaves ReturnValue unset.
                if (invocation.Method.Name == "get_Items")
                {
                    invocation.ReturnValue = _items;
                }
            }
        }

        [Fact]
        public void OverheadScheduleScreenGivesTheCostEstimateTheItemsBeforeAndAfterIt()
        {
            var broker = new ClientEventBroker(new IMessageInterceptor[0]);
            var items = new[] { 3, 1, 2 }
                .Select(n => new OverheadCostScheduleItemDataModel(new OverheadCostScheduleItemEntityDto { Id = Guid.NewGuid(), LineNumber = n }))
                .ToArray();
            var provider = new ProxyGenerator().CreateInterfaceProxyWithoutTarget<IOverheadCostScheduleProvider>(new ItemsOnly(items));
            var screen = new OverheadCostScheduleViewModel(broker, null, provider);
            broker.Subscribe(screen);
            // The screen reads the items from the provider's Items.
            screen.PopulateData();

            var next = new GetNextOverheadCostScheduleItemModelClientRequest(items[1].Id);
            broker.PublishClientRequest(next, false);
            var previous = new GetPreviousOverheadCostScheduleItemModelClientRequest(items[1].Id);
            broker.PublishClientRequest(previous, false);

            // Line 1's next is line 2; line 1 is the first, so it has no previous item.
            Assert.Same(items[2], next.ScheduleItemModel);
            // IsHandled being true separates "there is no previous item" from a request nobody
            // answered.
            Assert.True(previous.IsHandled);
            Assert.Null(previous.ScheduleItemModel);
            GC.KeepAlive(screen);
        }
    }
}
