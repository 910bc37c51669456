/*
 * One item's quantity spread over time: its id, the overall quantity and the quantities per
 * period. DateQuantities reads as an empty array when unset or set to null.
 */
using System;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.APIv2Models.ResponseModels
{
    public class QuantitiesOverTimeItemResponseModel
    {
        private DateQuantityResponseModel[] _dateQuantities;

        public Guid Id { get; set; }
        public decimal? Quantity { get; set; }

        public DateQuantityResponseModel[] DateQuantities
        {
            get => _dateQuantities ?? Array.Empty<DateQuantityResponseModel>();
            set => _dateQuantities = value;
        }

    }
}
