/*
 * Fact for a change to a base resource's sell rate. It keeps the sell rate the resource had before
 * the change.
 */
using Calretec.ExpertEstimation.Interfaces;
using System;

namespace Calretec.ExpertEstimation.Domain.Facts.Resources
{
    public class BaseResourceSellRateChanged : ProjectRelatedFact
    {
        public BaseResourceSellRateChanged(Guid projectId, IBaseResource baseResource, decimal? fromSellRate) : base(projectId)
        {
            BaseResource = baseResource;
            FromSellRate = fromSellRate;
        }

        public IBaseResource BaseResource { get; set; }
        /// <summary>
        /// This value is nullable. A null prior rate is a legal value and is stored as given.
        /// </summary>
        public decimal? FromSellRate { get; set; }
    }
}
