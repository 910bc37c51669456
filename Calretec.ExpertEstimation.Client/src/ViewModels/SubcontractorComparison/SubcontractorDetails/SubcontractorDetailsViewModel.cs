namespace Calretec.ExpertEstimation.Client.ViewModels.SubcontractorComparison.SubcontractorDetails
{
    using System;
    using System.Linq;
    using ClientInfrastructure;
    using Caliburn.Micro;
    using ClientInfrastructure.Attributes;
    using ClientInfrastructure.Events.Requests.SubcontractorComparisons.SubcontractorDetails;
    using ClientInfrastructure.EventsBroker;
    using ClientInfrastructure.Models.SubcontractorComparison;
    using ClientInfrastructure.Providers.Interfaces;
    using ClientInfrastructure.ViewModels;
    using Calretec.ExpertEstimation.Security;

    /// <summary>
    /// The details screen of one subcontractor of a subcontractor comparison: a line per
    /// subcontractor item, in the order of the direct cost schedule items they price. Each line can
    /// take its rate from any subcontractor of the comparison that quoted the same item.
    /// </summary>
    [ViewId("9C9CC0B9-5AF1-45DB-952B-7A674ECC39DF")]
    public class SubcontractorDetailsViewModel : ViewModel, IHandle<GetSubcontractorIdsClientRequest>
    {
        private readonly IDirectCostScheduleProvider _directCostScheduleProvider;

        public SubcontractorDetailsViewModel(IClientEventBroker clientEventBroker, ISecurityProvider securityProvider,
            IDirectCostScheduleProvider directCostScheduleProvider, SubcontractorComparisonDataModel subcontractorComparison,
            SubcontractorDataModel subcontractor)
            : base(clientEventBroker, securityProvider)
        {
            _directCostScheduleProvider = directCostScheduleProvider;
            Comparison = subcontractorComparison ?? throw new ArgumentNullException(nameof(subcontractorComparison));
            Subcontractor = subcontractor ?? throw new ArgumentNullException(nameof(subcontractor));
            LockRecordId = Comparison.ItemsLockRecordId;
            DisplayName = $"{Comparison.Name} - {Subcontractor.Name}";
            LoadItems();
        }

        public SubcontractorComparisonDataModel Comparison { get; }

        public SubcontractorDataModel Subcontractor { get; }

        public BindableCollectionEx<SubcontractorDetailsItemViewModel> Items { get; } = new BindableCollectionEx<SubcontractorDetailsItemViewModel>();

        /// <summary>
        /// The line the grid's cursor is on.
        /// </summary>
        public SubcontractorDetailsItemViewModel SelectedItem { get; set; }

        /// <summary>
        /// Tells the subcontractor item actions of this screen's scope which subcontractor and
        /// comparison it shows and which item (the current line, else the first) they act on.
        /// </summary>
        public void Handle(GetSubcontractorIdsClientRequest message)
        {
            var line = SelectedItem ?? Items.FirstOrDefault();
            message.SubcontractorComparisonId = Comparison.Id;
            message.SubcontractorId = Subcontractor.Id;
            message.SubcontractorItemId = line?.SubcontractorItemId ?? Guid.Empty;
            message.IsHandled = true;
        }

        /// <summary>
        /// Builds the lines again from the subcontractor's items; items whose schedule item is no
        /// longer in the direct cost schedule are left out.
        /// </summary>
        public void LoadItems()
        {
            var scheduleItemsById = _directCostScheduleProvider.ItemsById;
            var lines = Subcontractor.Items
                .Where(item => scheduleItemsById.ContainsKey(item.CostScheduleItemId))
                .Select(item => new SubcontractorDetailsItemViewModel(Comparison, Subcontractor, item,
                    scheduleItemsById[item.CostScheduleItemId], GetRateSources(item)))
                .OrderBy(line => line.ScheduleItemDataModel.LineNumber)
                .ToArray();

            Items.ReplaceWith(lines);
        }

        private SelectedSubcontractorRateSourceViewModel[] GetRateSources(SubcontractorItemDataModel item)
        {
            return Comparison.Subcontractors
                .Select(s => new SelectedSubcontractorRateSourceViewModel(s.Id,
                    s.Items.FirstOrDefault(i => i.SubcontractorComparisonItemId == item.SubcontractorComparisonItemId)?.QuotedRate))
                .ToArray();
        }
    }
}
