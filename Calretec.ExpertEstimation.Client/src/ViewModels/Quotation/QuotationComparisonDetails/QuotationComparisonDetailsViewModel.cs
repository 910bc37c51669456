/*
 * Shows the quoters of one quotation comparison, identified by the id passed in at construction.
 * PopulateData reads the comparison from the provider, builds one row per quoter ordered by rank,
 * and puts the focus back on the row that had it before. Every focus change is published as a
 * selection message that carries the whole row list, so selection listeners always see the current
 * rows.
 */
using System;
using System.Linq;
using Calretec.ExpertEstimation.Client.Providers;
using Calretec.ExpertEstimation.Dtos.Quotations;
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Client.ViewModels.Quotation.QuotationComparisonDetails
{
    /// <summary>
    /// The quoters of one quotation comparison (opened with its id), from the quotation comparison provider; the focused quoter is the selection its copy action receives.
    /// </summary>
    [ViewId(ViewIdReference.QuotationComparisonDetailsViewModelViewId)]
    public class QuotationComparisonDetailsViewModel : ViewModel
    {
        private readonly IQuotationComparisonProvider _quotationComparisonProvider;
        private QuotationComparisonQuoterViewModel _focusedItem;

        public QuotationComparisonDetailsViewModel(IClientEventBroker clientEventBroker, ISecurityProvider securityProvider,
            IQuotationComparisonProvider quotationComparisonProvider, Guid quotationComparisonId)
            : base(clientEventBroker, securityProvider)
        {
            _quotationComparisonProvider = quotationComparisonProvider;
            QuotationComparisonId = quotationComparisonId;
            DisplayName = "Quotation Comparison Details";
            Items = new BindableCollectionEx<QuotationComparisonQuoterViewModel>();
        }

        public Guid QuotationComparisonId { get; }

        public BindableCollectionEx<QuotationComparisonQuoterViewModel> Items { get; }

        public QuotationComparisonQuoterViewModel FocusedItem
        {
            get => _focusedItem;
            // Each set publishes, even when the value is unchanged. A null focus sends an empty
            // selection and any other value a one-item selection, both scoped to this view's
            // LockScope.
            set
            {
                _focusedItem = value;
                NotifyOfPropertyChange();
                ClientEventBroker.PublishClientMessage(new SelectionChangedClientMessage<QuotationComparisonQuoterViewModel>(LockScope,
                    value == null ? Array.Empty<QuotationComparisonQuoterViewModel>() : new[] { value }, value)
                {
                    AllItems = Items
                });
            }
        }

        public override void PopulateData()
        {
            // A comparison the provider doesn't have yields no rows rather than an error. Both Id
            // and QuoterId of each row take the quoter's id, so a row's Id stays the same across
            // reloads.
            Items.ReplaceWith((_quotationComparisonProvider.TryGetComparison(QuotationComparisonId, out var comparison) ? comparison.QuoterList.Quoters : new System.Collections.Generic.List<ClientInfrastructure.Models.QuotationComparison.QuotationComparisonQuoterDataModel>())
                .OrderBy(quoter => quoter.Rank).Select(quoter => new QuotationComparisonQuoterViewModel(new QuotationComparisonDetailsDto
                {
                    Id = quoter.Id,
                    QuotationComparisonId = QuotationComparisonId,
                    QuoterId = quoter.Id,
                    Name = quoter.Name,
                    Notes = quoter.Notes,
                    SelectedQuote = quoter.SelectedQuote,
                    SelectedQuoteConfirmed = quoter.SelectedQuoteConfirmed,
                    Rank = quoter.Rank,
                    Total = quoter.QuoteTotal,
                    PercentDifference = quoter.PercentDifference,
                    QuoterFactor = quoter.QuoterFactor
                })).ToArray());
            // The previous focus is matched by Id before the setter overwrites _focusedItem, so
            // the same quoter stays focused after a reload. If that quoter is gone the first row
            // is focused, and with no rows the focus becomes null.
            FocusedItem = Items.FirstOrDefault(item => item.Id == _focusedItem?.Id) ?? Items.FirstOrDefault();
            IsReady = true;
        }
    }
}
