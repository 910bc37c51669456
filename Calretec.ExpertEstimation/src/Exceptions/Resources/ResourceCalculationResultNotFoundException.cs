using System;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Exceptions.Resources
{
    /// <summary>
    /// Represents errors that occur when a Resource's Calculation Result cannot be found.
    /// </summary>
    public class ResourceCalculationResultNotFoundException : Exception
    {
        private const string MessageTemplate = "Calculation Result for Resource with Id of {0} not found.";

        /// <summary>
        /// The Guid is the resource's id, and the message names that resource, not the calculation
        /// result itself.
        /// </summary>
        public ResourceCalculationResultNotFoundException(Guid resourceId)
            : base(MessageTemplate.FormatWith(resourceId))
        {
        }
    }
}
