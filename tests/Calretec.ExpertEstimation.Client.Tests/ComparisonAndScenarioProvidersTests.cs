/*
 * Exercises four client providers over target-less query services made by Service<T>, each of
 * which returns whichever given response fits the called method's return type. Each test loads its
 * provider, then changes it, either by publishing a server message through the broker or by
 * calling Handle directly. Published messages are checked by waiting up to ten seconds on a
 * ProvidersTests.Handler for the client message the provider sends, and only then reading the
 * provider's models. Because the provider and handler subscribe to the test's own broker, messages
 * from one test don't reach another.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Castle.DynamicProxy;
using Calretec.ExpertEstimation.Client.Providers;
using Calretec.ExpertEstimation.Client.Providers.ResourceCalculationSheet;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker.Interceptors;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.CashFlow.CashFlowScenarios;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.QuotationComparisons;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.ResourceCalculations.Calendars;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.SubcontractorComparisons;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.Dtos.CashFlowScenarios;
using Calretec.ExpertEstimation.Dtos.Projects.Query;
using Calretec.ExpertEstimation.Dtos.Quotations;
using Calretec.ExpertEstimation.Dtos.Quotations.Query;
using Calretec.ExpertEstimation.Dtos.ResourceCalculationTemplates;
using Calretec.ExpertEstimation.Dtos.ResourceCalculationTemplates.Query;
using Calretec.ExpertEstimation.Dtos.SubcontractorComparison.Query;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Calretec.ExpertEstimation.WebServices.Messages.CashFlowScenarios;
using Calretec.ExpertEstimation.WebServices.Messages.QuotationComparisons;
using Calretec.ExpertEstimation.WebServices.Messages.ResourceCalculationTemplates;
using Calretec.ExpertEstimation.WebServices.Messages.SubcontractorComparisons;
using Calretec.ExpertEstimation.WebServices.ResourceCalculationTemplate;
using Calretec.ExpertEstimation.WebServices.SubcontractorComparison;
using Xunit;

namespace Calretec.ExpertEstimation.Client.Tests
{
    /// <summary>
    /// The subcontractor and quotation comparison, cash flow scenario and calculation template
    /// providers: what they load from the server's query services and how the server's messages,
    /// delivered through the client's event broker, keep them current.
    /// </summary>
    public class ComparisonAndScenarioProvidersTests
    {
        private static readonly ProxyGenerator Generator = new ProxyGenerator();
        /// <summary>
        /// xUnit creates a new instance of the class for each test, so every test gets its own
        /// broker.
        /// </summary>
        private readonly ClientEventBroker _broker = new ClientEventBroker(new IMessageInterceptor[0]);

        [Fact]
        public void SelectedSubcontractorChangeIsAppliedAndPublishedWithThePreviousOne()
        {
            Guid first = Guid.NewGuid(), second = Guid.NewGuid(), scheduleItemId = Guid.NewGuid();
            // Only the id, name and selected flag differ between subcontractors; the other
            // arguments are fixed.
            SubcontractorDto Subcontractor(Guid id, string name, bool selected) =>
                new SubcontractorDto(id, name, "", new SubcontractorItemDto[0], selected, false, false, 1m, new SubcontractorResultDto(0, 0, 0, null, null, null, null));
            // The one comparison item links to scheduleItemId, which the provider looks up by.
            // "Sparks" is selected and is also given as the selected id.
            var comparison = new SubcontractorComparisonDto(Guid.NewGuid(), Guid.NewGuid(), "Electrical", "", false,
                new[] { new SubcontractorComparisonItemDto(Guid.NewGuid(), scheduleItemId, Guid.NewGuid(), 1m, null) },
                new[] { Subcontractor(first, "Sparks", true), Subcontractor(second, "Volts", false) }, first, null, null, null, null, 1, 0m);
            var query = Service<ISubcontractorComparisonQueryService>(new GetSubcontractorComparisonsResponse { SubcontractorComparisons = { comparison } });
            var provider = new SubcontractorComparisonProvider(query, _broker);
            var changed = new ProvidersTests.Handler<SubcontractorComparisonsSelectedSubcontractorChangedClientMessage>();
            // The provider is subscribed before loading, so it is ready when the server message
            // arrives.
            _broker.Subscribe(provider);
            _broker.Subscribe(changed);
            provider.Load(CancellationToken.None);

            Assert.True(provider.TryGetComparisonByScheduleItemId(scheduleItemId, out var found));
            // The server message selects "Volts" in the comparison that was found.
            _broker.PublishServerMessage(new SubcontractorComparisonSelectedSubcontractorIdChangedMessage(Guid.Empty, found.Id, second));

            // Fails if the client message does not arrive within ten seconds.
            Assert.True(changed.Received.Wait(TimeSpan.FromSeconds(10)));
            // The client message carries both ids: the previous one from the loaded model and the
            // new one from the server message.
            Assert.Equal((first, second), (changed.Message.PreviousSelectedSubcontractorId, changed.Message.SelectedSubcontractorId));
            // The model returned before the message is changed in place: its name and flags now
            // follow "Volts".
            Assert.Equal("Volts", found.SelectedSubcontractorName);
            Assert.Equal(new[] { second }, found.Subcontractors.Where(s => s.IsSelectedSubcontractor).Select(s => s.Id));
        }

        [Fact]
        public void QuoteLinesMessageIsEachQuotersFullSetOfLines()
        {
            Guid quoterId = Guid.NewGuid(), kept = Guid.NewGuid(), dropped = Guid.NewGuid(), added = Guid.NewGuid();
            // The rate fills several rate fields of the line, and QuotersRate is one of them.
            QuoteLineDto Line(Guid id, decimal rate) =>
                new QuoteLineDto(id, Guid.NewGuid(), "", rate, 1m, 0m, rate, rate, 100m, 0m, 0m, "AUD", quoterId, 1m, null, 1m, rate, rate, null, null, null);
            // Before the update, the quoter has kept at 10 and dropped at 20.
            var quoter = new QuoterDto(quoterId, "Acme", "", 1m, true, false, 1, 0m, 0m, new[] { Line(kept, 10m), Line(dropped, 20m) }, 0m, false, "", 0m);
            var comparison = new QuotationComparisonDto(Guid.NewGuid(), Guid.NewGuid(), "Concrete", "", "Acme", 0m, 0m, "", "",
                new List<QuotationComparisonResourceDto>(), new QuotationComparisonQuoterListDto(new[] { quoter }));
            var query = Service<IQuotationQueryService>(new GetAllQuotationsComparisonsResponse { QuotationComparisons = { comparison } });
            var provider = new QuotationComparisonProvider(query, _broker);
            var updated = new ProvidersTests.Handler<QuotationComparisonQuoteLinesUpdatedClientMessage>();
            _broker.Subscribe(provider);
            _broker.Subscribe(updated);
            provider.Load(CancellationToken.None);

            // The message gives the quoter's whole new set: kept at 12 and a new line added at 30,
            // with dropped left out.
            _broker.PublishServerMessage(new QuotationComparisonQuoteLinesUpdatedMessage(Guid.Empty, comparison.Id,
                new Dictionary<Guid, QuotationComparisonQuoteLineCollectionDto>
                {
                    [quoterId] = new QuotationComparisonQuoteLineCollectionDto(new[] { Line(kept, 12m), Line(added, 30m) })
                }));

            Assert.True(updated.Received.Wait(TimeSpan.FromSeconds(10)));
            Assert.Equal(new[] { quoterId }, updated.Message.UpdatedQuoterIds);
            // dropped is missing from the new set, so it is reported as removed for that quoter.
            Assert.Equal(new[] { dropped }, updated.Message.RemovedQuoteLinesByQuoterId[quoterId]);
            Assert.True(provider.TryGetComparison(comparison.Id, out var model));
            var lines = model.QuoterList.Quoters.Single().QuoteLines;
            // The stored lines become the new set: kept is re-rated to 12, added appears, and
            // dropped is gone.
            Assert.Equal(new[] { (kept, 12m), (added, 30m) }, lines.Select(l => (l.Id, l.QuotersRate)));
        }

        [Fact]
        public void ActivatingAScenarioDeactivatesTheActiveOne()
        {
            var first = new CashFlowScenarioDto { Id = Guid.NewGuid(), Name = "Base", IsActive = true };
            var second = new CashFlowScenarioDto { Id = Guid.NewGuid(), Name = "Fast track" };
            // The project query answers with empty properties.
            var provider = new CashFlowScenarioProvider(
                Service<ICashFlowQueryService>(new GetAllCashFlowScenarioResponse { CashFlowScenarios = { first, second } }),
                Service<IProjectQueryService>(new GetProjectPropertiesResponse()),
                _broker);
            var changed = new ProvidersTests.Handler<ActiveCashFlowScenarioChangedClientMessage>();
            _broker.Subscribe(provider);
            _broker.Subscribe(changed);
            provider.Load(CancellationToken.None);
            // After loading, "Base" is active because its DTO says so.
            Assert.Equal(first.Id, provider.GetActiveCashFlowScenario().Id);

            // The server marks "Fast track" active.
            _broker.PublishServerMessage(new CashFlowScenarioIsActiveChangedMessage(Guid.Empty, second.Id, true));

            Assert.True(changed.Received.Wait(TimeSpan.FromSeconds(10)));
            // Only one scenario stays active: activating "Fast track" cleared "Base".
            Assert.Equal(new[] { "Fast track" }, provider.Items.Where(s => s.IsActive).Select(s => s.Name));
            // Scenarios without options have no escalation.
            Assert.False(provider.IsEscalationIncludedInSell);
        }

        [Fact]
        public void PenaltyRateClassificationsAreKeptPerCalculationSheet()
        {
            var lockId = Guid.NewGuid();
            // One template holding the lock id and one classification, Saturday at factor 1.5.
            var template = new ResourceCalculationTemplateDto
            {
                Id = Guid.NewGuid(),
                Name = "Concreter",
                PenaltyRateClassificationsLockId = lockId,
                Classifications = { new PenaltyRateClassificationMetadataDto { Id = Guid.NewGuid(), Name = "Saturday", Factor = 1.5m } }
            };
            // The calendar response holds one line with a total of 38.
            var calendar = new GetTemplateCalendarResponse { TemplateCalendar = new TemplateCalendarDto { Lines = { new TemplateCalendarLineRequestDto { Id = Guid.NewGuid(), Total = 38m } } } };
            // Both responses go to one service. Answer picks by return type, so the templates
            // query gets GetTemplatesResponse and the calendar query gets the calendar.
            var provider = new ResourceCalculationTemplatesProvider(
                Service<IResourceCalculationTemplatesQueryService>(new GetTemplatesResponse { Templates = { template } }, calendar), _broker);
            provider.Load(CancellationToken.None);

            var sunday = new PenaltyRateClassificationMetadataDto { Id = Guid.NewGuid(), Name = "Sunday", Factor = 2m };
            // Handle is called directly, not published, so the change has happened when it
            // returns.
            provider.Handle(new PenaltyRateClassificationsAddedMessage(Guid.Empty, template.Id, new[] { sunday }));

            Assert.Equal(new[] { "Concreter" }, provider.GetTemplates().Select(t => t.Name));
            Assert.Equal(lockId, provider.GetPenaltyRateClassificationsLockId(template.Id));
            // Sunday is added after the loaded Saturday rather than replacing it.
            Assert.Equal(new[] { ("Saturday", 1.5m), ("Sunday", 2m) },
                provider.GetPenaltyRateClassifications(template.Id).Select(c => (c.Name, c.Factor)));
            // A template id the provider does not hold gives an empty list.
            Assert.Empty(provider.GetPenaltyRateClassifications(Guid.NewGuid()));

            // The server calculated the calendars: each held one is read again and announced.
            var completed = new ProvidersTests.Handler<TemplateCalendarCalculationCompletedClientMessage>();
            _broker.Subscribe(completed);
            // The message names no template: Guid.Empty is its only argument.
            provider.Handle(new ResourceTemplateCalendarUpdatedMessage(Guid.Empty));
            Assert.True(completed.Received.Wait(TimeSpan.FromSeconds(10)));
            Assert.Equal(template.Id, completed.Message.TemplateId);
            // The calendar read again is the proxy's one line with a total of 38.
            Assert.Equal(38m, Assert.Single(provider.GetTemplateCalendarLines(template.Id)).Total);
        }

        /// <summary>
        /// A service whose operations answer with the given response of their return type.
        /// </summary>
        private static T Service<T>(params object[] responses) where T : class =>
            Generator.CreateInterfaceProxyWithoutTarget<T>(new Answer(responses));

        /// <summary>
        /// An interceptor answering every call on a target-less proxy.
        /// </summary>
        private sealed class Answer : IInterceptor
        {
            private readonly object[] _responses;

            public Answer(object[] responses)
            {
                _responses = responses;
            }

            public void Intercept(IInvocation invocation)
            {
                // Picks the first response of the method's return type, so the order of the
                // responses decides between two of the same type. It gives null when none fits,
                // for example for a void method.
                invocation.ReturnValue = _responses.FirstOrDefault(r => invocation.Method.ReturnType.IsInstanceOfType(r));
            }
        }
    }
}
