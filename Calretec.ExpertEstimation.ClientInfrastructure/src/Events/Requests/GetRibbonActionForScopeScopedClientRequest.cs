/*
 * Scoped request collecting ribbon items for a scope. Handling is optional, so an unanswered
 * request yields an empty sequence.
 */
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.RibbonModels;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests
{
    public class GetRibbonActionForScopeScopedClientRequest : ScopedClientRequestBase
    {
        public GetRibbonActionForScopeScopedClientRequest(Guid scopeId) : base(scopeId)
        {
            MustBeHandled = false;
        }

        /// <summary>
        /// Starts as an empty array rather than null.
        /// </summary>
        public IEnumerable<RibbonItem> RibbonActions { get; set; } = Array.Empty<RibbonItem>();
    }
}
