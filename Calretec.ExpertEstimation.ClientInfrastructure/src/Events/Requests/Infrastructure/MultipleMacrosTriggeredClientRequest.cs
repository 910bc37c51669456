/*
 * Scoped request recording the triggered shortcut string. It is stored as given at construction
 * and exposed through a get-only property.
 */
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests.Infrastructure
{
    public class MultipleMacrosTriggeredClientRequest : ScopedClientRequestBase
    {
        public MultipleMacrosTriggeredClientRequest(Guid scopeId, String triggeredShortcut) : 
            base(scopeId)
        {
            TriggeredShortcut = triggeredShortcut;
        }
        
        public String TriggeredShortcut { get; }
    }
}
