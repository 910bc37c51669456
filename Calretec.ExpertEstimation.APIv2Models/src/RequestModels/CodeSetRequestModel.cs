/*
 * Narrows a project request to one code set by adding a code set id that is marked required and
 * taken from the request path.
 */
using Calretec.ExpertEstimation.APIv2Models.Attributes;
using System;
using System.Net.Http;

namespace Calretec.ExpertEstimation.APIv2Models.RequestModels
{
    public class CodeSetRequestModel : ProjectRequestModel
    {
        #region "Public Properties"
        [RequestMetadata(Loc = RequestParamLoc.Path, Required = true, Description = "Filter by a Code Set Id.")]
        public Guid? CodeSetId { get; set; }
        #endregion
    }
}
