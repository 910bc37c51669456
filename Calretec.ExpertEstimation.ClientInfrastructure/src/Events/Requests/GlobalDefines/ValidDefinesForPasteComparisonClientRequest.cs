/*
 * Scoped request holding an array of IGlobalDefineDataModel in ValidGlobalDefines. The array
 * starts null, not empty, until it is assigned.
 */
using System;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.GlobalDefines;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests.GlobalDefines;

public class ValidDefinesForPasteComparisonClientRequest : ScopedClientRequestBase
{
    public ValidDefinesForPasteComparisonClientRequest(Guid scopeId) : base(scopeId)
    {
    }
    
    public IGlobalDefineDataModel[] ValidGlobalDefines { get; set; }
}
