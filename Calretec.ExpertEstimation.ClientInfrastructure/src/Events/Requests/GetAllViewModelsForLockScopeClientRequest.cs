/*
 * Scoped request that gathers view models for a lock scope into a list shared by all responders.
 */
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests
{
    public class GetAllViewModelsForLockScopeClientRequest : ScopedClientRequestBase
    {
        public GetAllViewModelsForLockScopeClientRequest(Guid scopeId) : base(scopeId)
        {
            // Turned off, unlike the base default.
            StopsOnceHandled = false;
        }

        /// <summary>
        /// Created empty, so each responder can append to it without a null check.
        /// </summary>
        public List<ViewModel> ViewModels { get; set; } = new List<ViewModel>();
    }
}
