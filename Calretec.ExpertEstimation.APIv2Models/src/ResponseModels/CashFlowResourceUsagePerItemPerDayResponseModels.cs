/*
 * Nests per-day resource usage under item ids. The outer model lists items, and each item lists
 * its usage per resource as CashFlowResourceUsagePerDayResponseModel.
 */
using System;

namespace Calretec.ExpertEstimation.APIv2Models.ResponseModels
{
    public class CashFlowResourceUsagePerItemPerDayItemResponseModel
    {
        private CashFlowResourceUsagePerDayResponseModel[] _resourceUsagePerDay;

        public Guid ItemId { get; set; }

        public CashFlowResourceUsagePerDayResponseModel[] ResourceUsagePerDay
        {
            // Both array getters here fall back to a new empty array when the field is null, so
            // callers can loop over them without a null check.
            get => _resourceUsagePerDay ?? new CashFlowResourceUsagePerDayResponseModel[0];
            set => _resourceUsagePerDay = value;
        }
    }

    public class CashFlowResourceUsagePerItemPerDayResponseModel : EntityResponseModel
    {
        private CashFlowResourceUsagePerItemPerDayItemResponseModel[] _items;

        public CashFlowResourceUsagePerItemPerDayItemResponseModel[] Items
        {
            get => _items ?? new CashFlowResourceUsagePerItemPerDayItemResponseModel[0];
            set => _items = value;
        }
    }
}
