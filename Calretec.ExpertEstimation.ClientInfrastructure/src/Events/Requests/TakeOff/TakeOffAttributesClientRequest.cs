using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests.TakeOff
{
    /// <summary>
    /// Asks the take-off screen of this lock scope for its set's attribute names (keyed by
    /// attribute id) and the set's reference name. Both stay null until a handler fills them.
    /// </summary>
    public class TakeOffAttributesClientRequest : ScopedClientRequestBase
    {
        public TakeOffAttributesClientRequest(Guid lockScope) : base(lockScope)
        {
        }

        public IDictionary<Guid, string> AttributeNamesById { get; set; }

        public string TakeOffSetReferenceName { get; set; }
    }
}
