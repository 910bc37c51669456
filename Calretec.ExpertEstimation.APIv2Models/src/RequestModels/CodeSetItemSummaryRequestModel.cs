/*
 * Adds one optional query filter, a maximum group resource usage accumulation level. The inherited
 * project and code set ids stay required path values.
 */
using Calretec.ExpertEstimation.APIv2Models.Attributes;
using System;

namespace Calretec.ExpertEstimation.APIv2Models.RequestModels
{
    public class CodeSetItemSummaryRequestModel : CodeSetRequestModel
    {
        #region "Public Properties"
        [RequestMetadata(Loc = RequestParamLoc.Query, Description = "Filter by Maximum Group Resource Usage Accumulation Level.")]
        public Int32? MaxGroupResourceUsageAccumulationLevel { get; set; }

        #endregion
    }
}
