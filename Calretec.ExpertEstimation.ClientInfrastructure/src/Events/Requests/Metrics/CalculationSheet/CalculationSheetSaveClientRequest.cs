/*
 * Scoped save request with a Cancel flag that starts false until something assigns true.
 */
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests.Metrics.CalculationSheet;

public class CalculationSheetSaveClientRequest : ScopedClientRequestBase
{
    public CalculationSheetSaveClientRequest(Guid scopeId) : base(scopeId)
    {
    }
    
    public bool Cancel { get; set; }
}
