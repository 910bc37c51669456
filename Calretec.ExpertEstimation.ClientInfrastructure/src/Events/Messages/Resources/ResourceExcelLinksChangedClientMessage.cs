/*
 * Client message listing resources whose Excel links changed, marking the change as either a base
 * rate or a sell rate link change, never both.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.Resources
{
    public class ResourceExcelLinksChangedClientMessage : ClientMessageBase
    {
        public ResourceExcelLinksChangedClientMessage(IEnumerable<Guid> ids, bool isBaseRateLinkChange)
        {
            ResourceIds = ids.ToArray();
            BaseRateLinkChanged = isBaseRateLinkChange;
            // The two flags are always opposite: passing true gives BaseRateLinkChanged true and
            // SellRateLinkChanged false, and false gives the reverse.
            SellRateLinkChanged = !isBaseRateLinkChange;
        }

        public Guid[] ResourceIds { get; }

        public bool BaseRateLinkChanged { get; }

        public bool SellRateLinkChanged { get; }
    }
}
