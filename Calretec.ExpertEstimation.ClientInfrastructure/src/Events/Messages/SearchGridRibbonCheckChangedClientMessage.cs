/*
 * Concrete ribbon check-change message that adds nothing, forwarding lockScope and isChecked
 * unchanged to RibbonCheckChangedClientMessage.
 */
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages
{
    public class SearchGridRibbonCheckChangedClientMessage : RibbonCheckChangedClientMessage
    {
        public SearchGridRibbonCheckChangedClientMessage(Guid lockScope, bool isChecked) : base(lockScope, isChecked) { }
    }
}
