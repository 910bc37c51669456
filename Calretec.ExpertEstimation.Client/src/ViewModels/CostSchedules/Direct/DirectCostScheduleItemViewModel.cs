using Calretec.ExpertEstimation.ClientInfrastructure.Models.CostSchedule;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Client.ViewModels.CostSchedules.Direct
{
    /// <summary>
    /// One row of the direct cost schedule grid.
    /// </summary>
    public class DirectCostScheduleItemViewModel : CostScheduleItemViewModel<DirectCostScheduleItemDataModel>
    {
        public DirectCostScheduleItemViewModel(DirectCostScheduleItemDataModel model) : base(model)
        {
        }

        /// <summary>
        /// A row that edits its fields through the updater and looks up other lines and resources
        /// through the referencer.
        /// </summary>
        public DirectCostScheduleItemViewModel(Calretec.ExpertEstimation.ClientInfrastructure.Providers.Interfaces.ISubcontractorComparisonProvider subcontractorComparisonProvider,
            Calretec.ExpertEstimation.ClientInfrastructure.Providers.IUserSettingsProvider userSettingsProvider,
            PropertyUpdater.IDirectCostScheduleItemPropertyUpdater updater,
            DirectCostScheduleItemDataModel model,
            ICostScheduleItemPropertyReferencer<DirectCostScheduleItemDataModel> propertyReferencer) : base(model)
        {
            SubcontractorComparisonProvider = subcontractorComparisonProvider;
            UserSettingsProvider = userSettingsProvider;
            Updater = updater;
            PropertyReferencer = propertyReferencer;
        }

        protected Calretec.ExpertEstimation.ClientInfrastructure.Providers.Interfaces.ISubcontractorComparisonProvider SubcontractorComparisonProvider { get; }

        protected Calretec.ExpertEstimation.ClientInfrastructure.Providers.IUserSettingsProvider UserSettingsProvider { get; }

        protected PropertyUpdater.IDirectCostScheduleItemPropertyUpdater Updater { get; }

        protected ICostScheduleItemPropertyReferencer<DirectCostScheduleItemDataModel> PropertyReferencer { get; }

        /// <summary>
        /// The parent the item counts under (its own parent, or the one it is moved under).
        /// </summary>
        public System.Guid EffectiveParentId => Model.EffectiveParentId;

        public decimal? ProvisionalSum => Model.ProvisionalSum;

        public CostScheduleItemType ItemType
        {
            get => Model.ItemType;
            set => Model.ItemType = value;
        }

        public bool IsHidden => Model.IsHidden;

        public bool IsExcluded => Model.ExcludedFromProject;

        /// <summary>
        /// What the item's cost estimate stands for (a rate per unit or the item's total).
        /// The grid's editor writes the edited value here (as it does the item type) before the
        /// screen hands it to its update strategy.
        /// </summary>
        public EstimateRepresents EstimateRepresents
        {
            get => Model.CostEstimateSummary.CostEstimateRepresents;
            set => Model.CostEstimateSummary.CostEstimateRepresents = value;
        }

        /// <summary>
        /// The resource the line is linked to (set when a resource is dropped on the line).
        /// </summary>
        public System.Guid? ResourceId
        {
            get => Model.ResourceId;
            set
            {
                if (Model.ResourceId == value)
                {
                    return;
                }

                Model.ResourceId = value;
                NotifyOfPropertyChange(nameof(ResourceId));
            }
        }
    }
}
