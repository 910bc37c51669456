/*
 * Scoped request for the single ribbon item matching RibbonActionType; RibbonAction stays null
 * until a responder sets it.
 */
using System;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.RibbonModels;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests
{
    public class GetRibbonActionScopedClientRequest : ScopedClientRequestBase
    {
        public GetRibbonActionScopedClientRequest(Guid scopeId, Type ribbonActionType) : base(scopeId)
        {
            RibbonActionType = ribbonActionType;
        }

        public RibbonItem RibbonAction { get; set; }

        public Type RibbonActionType { get; }
    }
}
