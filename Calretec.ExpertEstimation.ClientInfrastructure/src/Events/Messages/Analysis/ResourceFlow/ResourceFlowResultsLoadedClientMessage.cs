/*
 * Delivers resource flow result models for one scope. The lockScope argument goes to
 * ScopedClientMessageBase, and the results are exposed through a property with a private setter.
 */
using System;
using System.Collections.Generic;

using Calretec.ExpertEstimation.ClientInfrastructure.Models.Analysis.ResourceFlow;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.Analysis.ResourceFlow
{
    public class ResourceFlowResultsLoadedClientMessage : ScopedClientMessageBase
    {
        /// <summary>
        /// The resultsDto sequence is stored without copying or a null check. If it is a lazy
        /// query, each read of Results runs it again.
        /// </summary>
        public ResourceFlowResultsLoadedClientMessage(Guid lockScope, IEnumerable<ResourceFlowResultModel> resultsDto)
        : base(lockScope)
        {
            Results = resultsDto;
        }

        public IEnumerable<ResourceFlowResultModel> Results { get; private set; }
    }
}
