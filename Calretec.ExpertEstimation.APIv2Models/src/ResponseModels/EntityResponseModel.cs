/*
 * Base for project-tied responses: the common error and status fields plus an optional project id.
 */
using System;

namespace Calretec.ExpertEstimation.APIv2Models.ResponseModels
{
    public class EntityResponseModel : ResponseModelBase
    {
        public Guid? ProjectId { get; set; }

    }
}
