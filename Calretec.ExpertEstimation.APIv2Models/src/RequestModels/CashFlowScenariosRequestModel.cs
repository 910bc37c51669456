/*
 * Extends the project request with two optional query filters for cash flow scenarios: an exact id
 * and an active flag. The project id stays required in the path.
 */
using Calretec.ExpertEstimation.APIv2Models.Attributes;
using System;
using System.Net.Http;

namespace Calretec.ExpertEstimation.APIv2Models.RequestModels
{
    public class CashFlowScenariosRequestModel : ProjectRequestModel
    {
        #region "Public Properties"
        [RequestMetadata(Loc = RequestParamLoc.Query, Description = "Filter by an Id.")]
        public Guid? Id { get; set; }

        /// <summary>
        /// Nullable, so an unset value (null) can be told apart from an explicit false.
        /// </summary>
        [RequestMetadata(Loc = RequestParamLoc.Query, Description = "Filter by an IsActive")]
        public Boolean? IsActive { get; set; }
        #endregion
    }
}
