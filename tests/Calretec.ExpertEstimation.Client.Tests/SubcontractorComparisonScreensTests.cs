/*
 * Drives the subcontractor comparison screens over a real SubcontractorComparisonProvider, loaded
 * from a proxied query service that holds one comparison, Electrical. That comparison has a single
 * compared item and two subcontractors: Volts, given first and marked selected, and Sparks. One
 * test checks that the details screen lists subcontractors by name and answers an independent cost
 * estimate request for the selected one. Another checks that the new comparison popup keeps only
 * usable free schedule items and refuses a taken name. The last checks that typing a quoted total
 * on a zero-quantity item clears the rate without throwing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Castle.DynamicProxy;
using Calretec.ExpertEstimation.Client.ViewModels.CreateSubcontractorComparison;
using Calretec.ExpertEstimation.Client.ViewModels.SubcontractorComparison.ComparisonDetails;
using Calretec.ExpertEstimation.Client.ViewModels.SubcontractorComparison.SubcontractorDetails;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests.SubcontractorComparisons.ComparisonDetails;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker.Interceptors;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.CostSchedule;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers.Interfaces;
using Calretec.ExpertEstimation.Dtos.CostEstimates;
using Calretec.ExpertEstimation.Dtos.CostEstimates.Query;
using Calretec.ExpertEstimation.Dtos.CostSchedules.Entities;
using Calretec.ExpertEstimation.Dtos.SubcontractorComparison.Query;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Calretec.ExpertEstimation.WebServices.SubcontractorComparison;
using Xunit;

namespace Calretec.ExpertEstimation.Client.Tests
{
    /// <summary>
    /// The subcontractor comparison screens over the real comparison provider (loaded from a
    /// query service that answers with one comparison).
    /// </summary>
    public class SubcontractorComparisonScreensTests
    {
        /// <summary>
        /// xUnit makes a new instance for each test, so each test gets its own broker and ids, and
        /// only the proxy generator is shared.
        /// </summary>
        private static readonly ProxyGenerator Generator = new ProxyGenerator();
        private readonly ClientEventBroker _broker = new ClientEventBroker(new IMessageInterceptor[0]);
        private readonly Guid _comparedItemId = Guid.NewGuid();
        private readonly Guid _sparks = Guid.NewGuid();
        private readonly Guid _volts = Guid.NewGuid();

        /// <summary>
        /// Builds and loads a provider over one comparison; quantity sets the compared item's
        /// quantity and voltsItems become Volts's quoted items, while Sparks has none.
        /// </summary>
        private SubcontractorComparisonProvider LoadedProvider(decimal quantity = 1m, params SubcontractorItemDto[] voltsItems)
        {
            // Local shorthand that fills the remaining SubcontractorDto fields with fixed values.
            SubcontractorDto Subcontractor(Guid id, string name, bool selected, SubcontractorItemDto[] items) =>
                new SubcontractorDto(id, name, "", items, selected, false, false, 1m, new SubcontractorResultDto(0, 0, 0, null, null, null, null));
            var comparison = new SubcontractorComparisonDto(Guid.NewGuid(), Guid.NewGuid(), "Electrical", "", false,
                new[] { new SubcontractorComparisonItemDto(Guid.NewGuid(), _comparedItemId, Guid.NewGuid(), quantity, null) },
                new[] { Subcontractor(_volts, "Volts", true, voltsItems), Subcontractor(_sparks, "Sparks", false, new SubcontractorItemDto[0]) }, _volts, null, null, null, null, 1, 0m);
            // The query proxy ignores the request and answers every call with the one comparison.
            var provider = new SubcontractorComparisonProvider(
                Service<ISubcontractorComparisonQueryService>(_ => new GetSubcontractorComparisonsResponse { SubcontractorComparisons = { comparison } }), _broker);
            // Load must run before anything reads the provider's comparisons.
            provider.Load(CancellationToken.None);
            return provider;
        }

        [Fact]
        public void ComparisonDetailsTellTheIndependentCostEstimateActionsTheCurrentSubcontractorAndItsEstimate()
        {
            var provider = LoadedProvider();
            var comparison = provider.GetAllComparisons().Single();
            var estimateId = Guid.NewGuid();
            GetSubcontractorComparisonCostEstimateRequest asked = null;
            // Captures the request the screen sends and answers with an estimate of a known id, so
            // the test can check what went out and what came back.
            var costEstimates = Service<ICostEstimateQueryService>(i =>
            {
                asked = (GetSubcontractorComparisonCostEstimateRequest)i.Arguments[0];
                return new GetSubcontractorComparisonCostEstimateResponse { CostEstimate = new CostEstimateDto { Id = estimateId } };
            });
            var screen = new ComparisonDetailsViewModel(_broker, null, provider, costEstimates, comparison.Id);
            // Subscribing the screen lets the broker deliver the scoped request below to it.
            _broker.Subscribe(screen);
            screen.PopulateData();
            // Volts was given before Sparks, so this order shows the rows come in name order.
            Assert.Equal(new[] { "Sparks", "Volts" }, screen.Items.Select(row => row.Name));

            // After sorting, Items[1] is Volts.
            screen.SelectedItem = screen.Items[1];
            // The request carries the screen's LockScope, so it is aimed at this screen.
            var request = new GetSubcontractorComparisonIndependentCostEstimateDetailsClientRequest(screen.LockScope);
            _broker.PublishClientRequest(request, false);

            // The screen handled the request and filled in the comparison, Volts and the estimate
            // id returned by the cost estimate query, which had been asked about Volts.
            Assert.True(request.IsHandled);
            Assert.Equal((comparison.Id, _volts, estimateId), (request.SubcontractorComparisonId, request.SubcontractorId, request.IndependentCostEstimateId));
            Assert.Equal(_volts, asked.SubcontractorId);
            // Keeps the screen reachable until the request has been handled.
            GC.KeepAlive(screen);
        }

        [Fact]
        public void NewComparisonOffersOnlyItemsOfNoComparisonAndNeedsAFreeName()
        {
            var provider = LoadedProvider();
            var items = new[] { Item(1, _comparedItemId, 4m), Item(2, Guid.NewGuid(), 7m), Item(3, Guid.NewGuid(), null) };
            // The schedule proxy answers only its Items getter.
            var schedule = Service<IDirectCostScheduleProvider>(i => i.Method.Name == "get_Items" ? items : null);
            AddComparisonWithItemsRequest sent = null;
            var commands = Service<ISubcontractorComparisonCommandService>(i =>
            {
                sent = (AddComparisonWithItemsRequest)i.Arguments[0];
                return new AddComparisonWithItemsResponse();
            });
            // The user settings proxy answers null to every call.
            var popup = new CreateSubcontractorComparisonViewModel(_broker, null, provider, schedule, commands, Service<IUserSettingsProvider>(_ => null));
            popup.PopulateData();
            // Selecting every row shows which selections the popup keeps.
            foreach (var row in popup.SubcontractorItems)
            {
                row.Selected = true;
            }

            // This name matches the existing Electrical once spaces and case are ignored, so Ok is
            // not allowed.
            popup.NewComparisonName = " electrical ";
            Assert.False(popup.CanOk);
            popup.NewComparisonName = "Mechanical";
            popup.Ok();

            Assert.Equal(new[] { false, true, false }, popup.SubcontractorItems.Select(row => row.Selected));
            Assert.Equal("Mechanical", sent.NewComparison.Name);
            Assert.Equal(new[] { (items[1].Id, (decimal?)7m) }, sent.NewItems.Select(item => (item.CostScheduleItemId, item.Quantity)));
        }

        [Fact]
        public void TypingAQuotedTotalOnAnItemOfZeroQuantityClearsTheRate()
        {
            // A Volts item on the compared item whose QuotedRate, as asserted below, is 12.5.
            var quoted = new SubcontractorItemDto(Guid.NewGuid(), Guid.NewGuid(), _comparedItemId, _volts, "", 1m, BaseResourceState.Plugged,
                null, null, 12.5m, 1m, null, null, null, null, null, null, null, false);
            // Loads the comparison with the compared item at quantity 0.
            var comparison = LoadedProvider(0m, quoted).GetAllComparisons().Single();
            var volts = comparison.Subcontractors.Single(s => s.Id == _volts);
            var item = volts.Items.Single();
            // As SubcontractorDetailsViewModel.LoadItems builds its rows (the screen itself needs the client's container).
            var rateSources = comparison.Subcontractors.Select(s => new SelectedSubcontractorRateSourceViewModel(s.Id,
                s.Items.FirstOrDefault(i => i.SubcontractorComparisonItemId == item.SubcontractorComparisonItemId)?.QuotedRate)).ToArray();
            // Rate sources are built as the screen builds them, one per subcontractor with its
            // quoted rate on the same comparison item or null, and the row's schedule item also
            // has quantity 0.
            var row = new SubcontractorDetailsItemViewModel(comparison, volts, item, Item(1, _comparedItemId, 0m), rateSources);
            Assert.Equal(12.5m, row.QuotedRate);

            // With zero quantity no rate follows from a total of 500, so the setter must not throw
            // and must leave the rate empty.
            Assert.Null(Record.Exception(() => row.QuotedTotal = 500m));
            Assert.Null(row.QuotedRate);
        }

        /// <summary>
        /// A schedule item with the given line, id and quantity, whose item number is the line
        /// number as text.
        /// </summary>
        private static DirectCostScheduleItemDataModel Item(int lineNumber, Guid id, decimal? quantity) =>
            new DirectCostScheduleItemDataModel(new DirectCostScheduleItemEntityDto { Id = id, LineNumber = lineNumber, Quantity = quantity, ItemNumber = lineNumber.ToString() });

        /// <summary>
        /// The same target-less proxy helper, handing each call to an Answers interceptor built
        /// from the function.
        /// </summary>
        private static T Service<T>(Func<IInvocation, object> answer) where T : class =>
            Generator.CreateInterfaceProxyWithoutTarget<T>(new Answers(answer));
    }
}
