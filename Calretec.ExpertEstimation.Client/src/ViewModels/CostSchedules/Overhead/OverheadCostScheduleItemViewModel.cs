using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.CostSchedule;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Client.ViewModels.CostSchedules.Overhead
{
    /// <summary>
    /// One row of the overhead cost schedule grid. Its anticipated rate and total are estimate
    /// fields, read-only when the server says so.
    /// </summary>
    public class OverheadCostScheduleItemViewModel : CostScheduleItemViewModel<OverheadCostScheduleItemDataModel>
    {
        private readonly ICostScheduleItemPropertyReferencer<OverheadCostScheduleItemDataModel> _propertyReferencer;

        /// <summary>
        /// The referencer looks up the parent's line and the item's resource for the grid's columns.
        /// </summary>
        public OverheadCostScheduleItemViewModel(OverheadCostScheduleItemDataModel model,
            ICostScheduleItemPropertyReferencer<OverheadCostScheduleItemDataModel> propertyReferencer = null) : base(model)
        {
            _propertyReferencer = propertyReferencer;
        }

        public int? ParentLineNumber => _propertyReferencer?.GetLineNumberForId(ParentId);

        public string ResourceDescription => _propertyReferencer?.GetResourceDescriptionForResourceId(Model.ResourceId);

        public string ResourceUnit => _propertyReferencer?.GetResourceUnitForResourceId(Model.ResourceId);

        public decimal? ResourceRate => _propertyReferencer?.GetResourceCalculatedRateForResourceId(Model.ResourceId);

        public ResourceType? ResourceType => _propertyReferencer?.GetResourceTypeForResourceId(Model.ResourceId);

        /// <summary>
        /// The item's user column values by column id, which the schedule's user columns read.
        /// </summary>
        public IDictionary<Guid, string> UserColumnValues => Model.UserColumnValues;

        /// <summary>
        /// What the item's cost estimate stands for; the grid's editor writes the edited value here
        /// before the screen hands it to its update strategy.
        /// </summary>
        public EstimateRepresents EstimateRepresents
        {
            get => Model.CostEstimateSummary.CostEstimateRepresents;
            set => Model.CostEstimateSummary.CostEstimateRepresents = value;
        }

        public bool IsAnticipatedRateReadOnly => IsLocked || Model.AreEstimateFieldsReadOnly;

        public bool IsAnticipatedTotalReadOnly => IsLocked || Model.AreEstimateFieldsReadOnly;
    }
}
