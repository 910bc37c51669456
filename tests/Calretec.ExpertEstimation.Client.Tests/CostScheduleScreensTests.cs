/*
 * Checks two direct cost schedule view models against interface proxies from Castle DynamicProxy,
 * with no server involved. The first test follows the schedule screen through an insert and
 * through next and previous requests, and the second follows the properties pane saving a typed
 * user column value. Each proxy's behaviour comes from one lambda that gets the call's
 * IInvocation. That lambda either matches on the member name or records the call's first argument.
 * Messages reach the view models through direct Handle calls, while requests are published through
 * a ClientEventBroker that the screen is subscribed to.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Castle.DynamicProxy;
using Calretec.ExpertEstimation.Client.Infrastructure.Events.Requests.CostSchedule;
using Calretec.ExpertEstimation.Client.Providers.CostSchedule;
using Calretec.ExpertEstimation.Client.ViewModels.CostSchedules.Direct;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.CostSchedule.Direct;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker.Interceptors;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.CostSchedule;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.ProjectProperties;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers.Interfaces;
using Calretec.ExpertEstimation.Dtos.CostSchedules.Entities;
using Calretec.ExpertEstimation.Dtos.Projects;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Calretec.ExpertEstimation.WebServices.DirectCostSchedule;
using Xunit;

namespace Calretec.ExpertEstimation.Client.Tests
{
    public class CostScheduleScreensTests
    {
        /// <summary>
        /// Shared by every Proxy call in this class.
        /// </summary>
        private static readonly ProxyGenerator Generator = new ProxyGenerator();

        /// <summary>
        /// Answers the named members of an interface (the others return their default).
        /// </summary>
        private static T Proxy<T>(Func<IInvocation, object> answer) where T : class =>
            Generator.CreateInterfaceProxyWithoutTarget<T>(new Answers(answer));

        /// <summary>
        /// Each item gets a fresh Guid, so two items with the same line number are still told apart
        /// by Id; userColumnValues stays null unless given.
        /// </summary>
        private static DirectCostScheduleItemDataModel Item(int lineNumber, Dictionary<Guid, string> userColumnValues = null) =>
            new DirectCostScheduleItemDataModel(new DirectCostScheduleItemEntityDto { Id = Guid.NewGuid(), LineNumber = lineNumber, UserColumnValues = userColumnValues });

        /// <summary>
        /// The screen's messages come from the provider (the broker hands them over on another
        /// thread, so the test hands them over itself); the cost estimate's requests go through
        /// the broker.
        /// </summary>
        [Fact]
        public void DirectScheduleScreenFollowsInsertedItemsAndGivesTheCostEstimateTheItemsBeforeAndAfterIt()
        {
            // A broker with no interceptors at all.
            var broker = new ClientEventBroker(new IMessageInterceptor[0]);
            var items = new List<DirectCostScheduleItemDataModel> { Item(2), Item(1) };
            // Each read of Items goes through get_Items and returns a new array of the list as it
            // is then, so the item added later is seen on the next read; any other member answers
            // null.
            var provider = Proxy<IDirectCostScheduleProvider>(i => i.Method.Name == "get_Items" ? items.ToArray() : null);
            var screen = new DirectCostScheduleViewModel(broker, null, provider, null, null, null);
            // Without this subscription, the next and previous requests published below would not
            // reach the screen.
            broker.Subscribe(screen);
            // Reporting the provider as Loaded makes the screen read its rows; firstRow is kept so
            // the test can later check that the insert left the existing row objects in place.
            screen.Handle(new DirectCostScheduleProviderLoadingStatusChangedClientMessage(ProviderLoadedStatus.Loaded));
            var firstRow = screen.Items[0];

            // A line is inserted between lines 1 and 2 (the server renumbers line 2 to 3).
            items[0].LineNumber = 3;
            items.Add(Item(2));
            // Only the inserted item's Id is reported.
            screen.Handle(new DirectCostScheduleItemRowsInsertedClientMessage(new List<Guid> { items[2].Id }));

            var next = new GetNextDirectCostScheduleItemModelClientRequest(items[1].Id);
            broker.PublishClientRequest(next, false);
            var previous = new GetPreviousDirectCostScheduleItemModelClientRequest(items[1].Id);
            broker.PublishClientRequest(previous, false);

            Assert.True(screen.IsReady);
            Assert.Same(firstRow, screen.Items[0]);
            Assert.Same(items[2], next.ScheduleItemModel);
            Assert.True(previous.IsHandled);
            Assert.Null(previous.ScheduleItemModel);
            // Keeps the screen from being collected before this point, so the subscription alone
            // is not relied on to keep it alive.
            GC.KeepAlive(screen);
        }

        /// <summary>
        /// The two rows hold different values (North and South) in the one user column, so the pane
        /// has no common value to show and shows null.
        /// </summary>
        [Fact]
        public void DirectSchedulePropertiesShowTheSelectedItemsCommonValueAndSaveATypedValueOnEachOfThem()
        {
            var broker = new ClientEventBroker(new IMessageInterceptor[0]);
            var column = new UserColumnModel(new ProjectUserColumnDto { Id = Guid.NewGuid(), Name = "Zone", Reference = "Z" }, UserColumnType.Schedule);
            // Only ScheduleUserColumns is answered, with the single Zone column, so the pane holds
            // exactly one user column value.
            var columns = Proxy<IUserColumnsProvider>(i => i.Method.Name == "get_ScheduleUserColumns" ? new[] { column } : null);
            UpdateDirectCostScheduleUserColumnValuesRequest sent = null;
            // Any call on the command service is treated as the update: its first argument is
            // recorded as sent, and an empty response is returned.
            var commands = Proxy<IDirectCostScheduleCommandService>(i =>
            {
                sent = (UpdateDirectCostScheduleUserColumnValuesRequest)i.Arguments[0];
                return new UpdateDirectCostScheduleItemUserColumnValuesResponse();
            });
            var pane = new DirectCostSchedulePropertiesViewModel(Guid.NewGuid(), broker, columns, commands);
            pane.DisplayPropertiesPane();
            var rows = new[]
            {
                new DirectCostScheduleItemViewModel(Item(1, new Dictionary<Guid, string> { { column.Id, "North" } })),
                new DirectCostScheduleItemViewModel(Item(2, new Dictionary<Guid, string> { { column.Id, "South" } }))
            };

            // Both rows are passed under the pane's own lock scope, with rows[0] as the third
            // argument.
            pane.Handle(new SelectionChangedClientMessage<DirectCostScheduleItemViewModel>(pane.LockScope, rows, rows[0]));
            var value = pane.UserColumnValues.Single();
            Assert.Null(value.Value);

            // sent is already filled when the asserts run, because the setter saves through the
            // proxy; there is one request per row in row order, each holding the column's Id and
            // East.
            value.Value = "East";
            Assert.Equal(rows.Select(r => r.Id), sent.Requests.Select(r => r.Id));
            Assert.All(sent.Requests, r => Assert.Equal((column.Id, "East"), (r.ColumnId, r.Value)));
        }
    }
}
