/*
 * Carries the direct and overhead cost items of a cash flow as quantities over time.
 */
namespace Calretec.ExpertEstimation.APIv2Models.ResponseModels
{
    public class CashFlowQuantitiesOverTimeResponseModel : EntityResponseModel
    {
        private QuantitiesOverTimeItemResponseModel[] _directCostItems;
        private QuantitiesOverTimeItemResponseModel[] _overheadCostItems;

        public QuantitiesOverTimeItemResponseModel[] DirectCostItems
        {
            // An unset or null field reads as a new empty array, so readers never get null, but
            // anything written into that returned array is not stored.
            get => _directCostItems ?? new QuantitiesOverTimeItemResponseModel[0];
            set => _directCostItems = value;
        }

        public QuantitiesOverTimeItemResponseModel[] OverheadCostItems
        {
            get => _overheadCostItems ?? new QuantitiesOverTimeItemResponseModel[0];
            set => _overheadCostItems = value;
        }
    }
}
