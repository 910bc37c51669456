/*
 * Scoped request holding QuestionDefineClipboardModel items. The constructor seeds an empty List,
 * so enumeration needs no null check unless the public setter later assigns null.
 */
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.ClipboardModel;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests.CostEstimate;

public class CostEstimateQuestionDefineClipboardModelClientRequest : ScopedClientRequestBase
{
    public CostEstimateQuestionDefineClipboardModelClientRequest(Guid scopeId) : base(scopeId)
    {
        QuestionDefines = new List<QuestionDefineClipboardModel>();
    }
    
    public IEnumerable<QuestionDefineClipboardModel> QuestionDefines { get; set; }
}
