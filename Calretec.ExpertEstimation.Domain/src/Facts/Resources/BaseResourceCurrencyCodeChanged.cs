/*
 * Fact for a change to a base resource's currency code. It keeps the resource and the code it had
 * before the change.
 */
using Calretec.ExpertEstimation.Interfaces;
using System;

namespace Calretec.ExpertEstimation.Domain.Facts.Resources
{
    public class BaseResourceCurrencyCodeChanged : ProjectRelatedFact
    {
        public BaseResourceCurrencyCodeChanged(System.Guid projectId,
            IBaseResource resource,
            string previousCurrencyCode) : base(projectId)
        {
            Resource = resource;
            PreviousCurrencyCode = previousCurrencyCode;
        }

        public IBaseResource Resource { get; set; }
        /// <summary>
        /// Stored exactly as passed. The constructor does not check this code for null or for
        /// format.
        /// </summary>
        public string PreviousCurrencyCode { get; set; }
    }
}
