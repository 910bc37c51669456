/*
 * Scoped request exposing an IList of clipboard operation DTOs. Unlike the clipboard-model
 * requests, PastedItems starts null rather than as an empty list.
 */
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Dtos.CostEstimates;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests.CostEstimate;

public class PastedItemsClientRequest : ScopedClientRequestBase
{
    public PastedItemsClientRequest(Guid scopeId) : 
        base(scopeId)
    {
    }
    
    public IList<CostEstimateClipboardOperationInformationDto> PastedItems { get; set; }
}
