/*
 * Declares four user-column analysis queries, for resource, schedule, direct and overhead columns,
 * and all four return UserColumnAnalysisResponse.
 */
using Calretec.ExpertEstimation.Dtos;
using Calretec.ExpertEstimation.Dtos.Analysis.UserColumn;
using System;

namespace Calretec.ExpertEstimation.Domain.Services.Analysis
{
    public interface IUserColumnAnalysisDomainService
    {
        /// <summary>
        /// Unlike the other three queries, this one takes a raw project id and user column id
        /// rather than a RequestBase-wrapped request.
        /// </summary>
        UserColumnAnalysisResponse GetResourceUserColumnAnalysisResults(Guid projectId, Guid userColumnId);
        UserColumnAnalysisResponse GetScheduleUserColumnAnalysisResults(RequestBase<GetUserColumnAnalysisRequest> request);
        UserColumnAnalysisResponse GetDirectUserColumnAnalysisResults(RequestBase<GetDirectUserColumnAnalysisRequest> request);
        UserColumnAnalysisResponse GetOverheadUserColumnAnalysisResults(RequestBase<GetOverheadUserColumnAnalysisRequest> request);
    }
}
