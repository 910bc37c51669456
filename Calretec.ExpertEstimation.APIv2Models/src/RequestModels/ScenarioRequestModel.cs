/*
 * Narrows a project request to one scenario by adding a scenario id that is marked required and
 * bound to the URL path.
 */
using Calretec.ExpertEstimation.APIv2Models.Attributes;
using System;
 

namespace Calretec.ExpertEstimation.APIv2Models.RequestModels
{
    public class ScenarioRequestModel : ProjectRequestModel
    {
        [RequestMetadata(Loc = RequestParamLoc.Path, Required = true, Description = "Filter by a Scenario Id.")]
        public Guid? ScenarioId { get; set; }
    }
}
