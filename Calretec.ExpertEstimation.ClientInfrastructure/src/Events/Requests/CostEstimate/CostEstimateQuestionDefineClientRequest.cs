/*
 * Scoped request with one settable IQuestionDefines slot, null after construction. The
 * clipboard-model variant carries a list instead.
 */
using System;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests.CostEstimate;

public class CostEstimateQuestionDefineClientRequest : ScopedClientRequestBase
{
    public CostEstimateQuestionDefineClientRequest(Guid scopeId) : base(scopeId)
    {
    }
    
    public IQuestionDefines QuestionDefines { get; set; }
}
