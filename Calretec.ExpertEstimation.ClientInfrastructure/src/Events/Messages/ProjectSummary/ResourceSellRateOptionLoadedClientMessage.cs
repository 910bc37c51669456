using Calretec.ExpertEstimation.Enums;
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.ProjectSummary
{
    /// <summary>
    /// Tells Various Program elements When Sell Rate Option has Changed
    /// </summary>
    public class ResourceSellRateOptionLoadedClientMessage : ScopedClientMessageBase
    {
        public ResourceSellRateOptionLoadedClientMessage(Guid scopeId, CalculateResourceSellRateMode sellRateType) : base(scopeId)
        {
            SellRateType = sellRateType;
        }

        /// <summary>
        /// The public setter lets a handler alter the mode seen by later handlers.
        /// </summary>
        public CalculateResourceSellRateMode SellRateType { get; set; }
    }
}
