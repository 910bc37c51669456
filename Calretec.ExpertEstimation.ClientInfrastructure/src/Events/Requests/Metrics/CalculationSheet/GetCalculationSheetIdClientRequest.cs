/*
 * Scoped request whose settable CalculationSheetId reads Guid.Empty until something assigns it a
 * value.
 */
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests.Metrics.CalculationSheet;

public class GetCalculationSheetIdClientRequest : ScopedClientRequestBase
{
    public GetCalculationSheetIdClientRequest(Guid scopeId) : base(scopeId)
    {
    }
    
    public Guid CalculationSheetId { get; set; }
}
