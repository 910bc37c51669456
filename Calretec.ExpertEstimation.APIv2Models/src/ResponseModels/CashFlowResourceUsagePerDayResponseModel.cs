/*
 * Gives one resource's name, id and quantities by date, and an unset DateQuantities reads as a
 * fresh empty array rather than null.
 */
using System;

namespace Calretec.ExpertEstimation.APIv2Models.ResponseModels
{
    public class CashFlowResourceUsagePerDayResponseModel
    {
        private DateQuantityResponseModel[] _dateQuantities;

        public string ResourceName { get; set; }

        public Guid ResourceId { get; set; }

        public DateQuantityResponseModel[] DateQuantities
        {
            get => _dateQuantities ?? new DateQuantityResponseModel[0];
            set => _dateQuantities = value;
        }
    }
}
