using Calretec.ExpertEstimation.Enums;
using System;

namespace Calretec.ExpertEstimation.Domain.CalculationContexts
{
    /// <summary>
    /// Original values are get-only, while the current rates and LastEscalationDate are settable,
    /// so only those can change while escalation runs.
    /// </summary>
    public interface ICurrentResourceEscalationValue
    {
        /// <summary>
        /// This is the value at the time of when it was provided to the service
        /// </summary>
        decimal OriginalBaseRate { get; }
        decimal RateAdjustment { get; }
        decimal TaxImpost { get; }
        decimal CurrencyFactor { get; }

        /// <summary>
        /// This is the value that might change as the service is run
        /// </summary>
        decimal CurrentBaseRate { get; set; }

        /// <summary>
        /// This is the value before escalation has been applied
        /// </summary>
        decimal OriginalCalculatedRate { get; }

        /// <summary>
        /// This is the value after escalation has been applied
        /// </summary>
        decimal CurrentCalculatedRate { get; set; }
        /// <summary>
        /// Get-only, unlike the settable CurrentCalculatedRate beside it.
        /// </summary>
        decimal CurrentCalculatedRateDelta { get; }

        /// <summary>
        /// This is the date the rates were last escalated
        ///  This is possible to be out of a range if the range was adjusted prior to the last rate escalation date
        /// </summary>
        DateTime? LastEscalationDate { get; set; }
        decimal AppliedFactor { get; }

        /// <summary>
        /// ResourceTemplateId is nullable, so a value can exist without a template.
        /// </summary>
        ResourceType ResourceType { get; }
        Guid? ResourceTemplateId { get; }
    }
}
