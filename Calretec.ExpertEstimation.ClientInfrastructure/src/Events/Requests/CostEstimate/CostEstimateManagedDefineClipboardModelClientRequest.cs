/*
 * Scoped request holding ManagedDefineClipboardModel items. The constructor seeds an empty List,
 * so enumeration needs no null check unless the public setter later assigns null.
 */
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.ClipboardModel;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests.CostEstimate;

public class CostEstimateManagedDefineClipboardModelClientRequest : ScopedClientRequestBase
{
    public CostEstimateManagedDefineClipboardModelClientRequest(Guid scopeId) : base(scopeId)
    {
        ManagedDefines = new List<ManagedDefineClipboardModel>();
    }
    
    public IEnumerable<ManagedDefineClipboardModel> ManagedDefines { get; set; }
}
