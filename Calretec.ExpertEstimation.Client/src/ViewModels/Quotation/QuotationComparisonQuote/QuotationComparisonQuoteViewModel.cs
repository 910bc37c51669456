/*
 * Shows the quote lines of one quoter in one quotation comparison, built from the data models
 * passed in when the view opens. It answers scoped requests for the comparison and for the current
 * line rows. When a lines-updated message names this comparison and this quoter, it takes a fresh
 * comparison from the provider and rebuilds the rows on the UI thread. Only that refresh replaces
 * the comparison and quoter fields.
 */
using System;
using System.Linq;
using Caliburn.Micro;
using Calretec.ExpertEstimation.Client.Infrastructure.Events.Requests.QuotationComparisonDetails;
using Calretec.ExpertEstimation.Client.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.QuotationComparisons;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.QuotationComparison;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.Dtos.Quotations;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Client.ViewModels.Quotation.QuotationComparisonQuote
{
    /// <summary>
    /// The quote of one quoter of a quotation comparison: the quoter's quote lines. The lines are
    /// read again from the comparison provider when the server reports the quoter's lines changed.
    /// </summary>
    [ViewId("7BC75110-C954-42E8-A793-91B385560E81")]
    public class QuotationComparisonQuoteViewModel : ViewModel,
        IHandle<GetQuotationComparisonClientRequest>,
        IHandle<GetQuoteLineViewModelsRequest>,
        IHandle<QuotationComparisonQuoteLinesUpdatedClientMessage>
    {
        private readonly IQuotationComparisonProvider _quotationComparisonProvider;
        private QuotationComparisonDataModel _quotationComparison;
        private QuotationComparisonQuoterDataModel _quoter;

        public QuotationComparisonQuoteViewModel(IClientEventBroker clientEventBroker, ISecurityProvider securityProvider,
            IQuotationComparisonProvider quotationComparisonProvider, QuotationComparisonDataModel quotationComparison,
            QuotationComparisonQuoterDataModel quotationComparisonQuoterDataModel)
            : base(clientEventBroker, securityProvider)
        {
            _quotationComparisonProvider = quotationComparisonProvider;
            // Both models are required because the display name and the first load of lines read
            // them straight away. The display name is set only here, so a later refresh does not
            // change it.
            _quotationComparison = quotationComparison ?? throw new ArgumentNullException(nameof(quotationComparison));
            _quoter = quotationComparisonQuoterDataModel ?? throw new ArgumentNullException(nameof(quotationComparisonQuoterDataModel));
            DisplayName = $"{_quotationComparison.Name} - {_quoter.Name}";
            LoadLines();
        }

        public BindableCollectionEx<QuoteLineViewModel> Items { get; } = new BindableCollectionEx<QuoteLineViewModel>();

        public QuotationComparisonDataModel QuotationComparison => _quotationComparison;

        public QuotationComparisonQuoterDataModel Quoter => _quoter;

        public void Handle(GetQuotationComparisonClientRequest request)
        {
            // Requests from other scopes are left for the view model whose LockScope matches.
            if (request.ScopeId != LockScope)
            {
                return;
            }

            request.Model = _quotationComparison;
            request.IsHandled = true;
        }

        public void Handle(GetQuoteLineViewModelsRequest request)
        {
            if (request.ScopeId != LockScope)
            {
                return;
            }

            // The requester gets a snapshot array, so later reloads replace Items but not what the
            // requester already holds.
            request.QuoteLines = Items.ToArray();
            request.IsHandled = true;
        }

        public void Handle(QuotationComparisonQuoteLinesUpdatedClientMessage message)
        {
            // A null UpdatedQuoterIds is treated as naming no quoter, so nothing reloads.
            if (message.QuotationComparisonId != _quotationComparison.Id
                || message.UpdatedQuoterIds == null || !message.UpdatedQuoterIds.Contains(_quoter.Id))
            {
                return;
            }

            // If the provider lacks the comparison, or the new comparison has no quoter with this
            // id, the old models stay and the lines below are rebuilt from them.
            if (_quotationComparisonProvider.TryGetComparison(_quotationComparison.Id, out var comparison))
            {
                _quotationComparison = comparison;
                _quoter = comparison.QuoterList.Quoters.FirstOrDefault(q => q.Id == _quoter.Id) ?? _quoter;
            }

            // Items is rebuilt through Execute.OnUIThread, so the bound collection changes on the
            // UI thread whatever thread handled the message.
            Execute.OnUIThread(LoadLines);
        }

        private void LoadLines()
        {
            Items.ReplaceWith(_quoter.QuoteLines.Select(l => new QuoteLineViewModel(ToDto(l))).ToArray());
        }

        private static QuoteLineDto ToDto(QuotationComparisonQuoteLineDataModel line)
        {
            // The arguments are positional, so their order must follow the QuoteLineDto
            // constructor's parameter order. Swapping two values of the same type would still
            // compile and put them in the wrong fields.
            return new QuoteLineDto(line.Id, line.QuotationResourceId, line.Comments, line.QuotersRate, line.Factor, line.TaxImpost,
                line.CalculatedRate, line.Total, line.PercentageAllocated, line.RateAdjustment, line.IndependentCostEstimateValue,
                line.CurrencyCode, line.QuoterId, line.QuantityFactor, line.FactoredQuantity, line.EffectiveFactor, line.RolledUpRate,
                line.RolledUpTotal, line.OriginalRateAdjustment, line.OriginalSupplier, line.OriginalResourceState);
        }
    }
}
