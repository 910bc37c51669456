/*
 * One period of a quantity-over-time series: the period's start date and its quantity, which may
 * be null.
 */
using System;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.APIv2Models.ResponseModels
{
    public class DateQuantityResponseModel
    {
        public DateTime PeriodStartDate { get; set; }
        public decimal? Quantity { get; set; }
    }
}
