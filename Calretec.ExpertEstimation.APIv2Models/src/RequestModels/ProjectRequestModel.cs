/*
 * Base request for project-scoped calls: a project id that is marked required and bound to the URL
 * path. Subclasses inherit it.
 */
using Calretec.ExpertEstimation.APIv2Models.Attributes;
using System;

namespace Calretec.ExpertEstimation.APIv2Models.RequestModels
{
    public class ProjectRequestModel : IRequestModel
    {
        [RequestMetadata(Loc = RequestParamLoc.Path, Required = true, Description = "Filter Projects by a Project Id.")]
        public Guid? ProjectId { get; set; }
    }
}
