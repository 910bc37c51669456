/*
 * Declares one code-flow analysis that takes a project id and a CodeFlowConfigurationDto and
 * returns an ICodeFlowCodeSetResult.
 */
using Calretec.ExpertEstimation.Domain.Entities.CodeFlowResultsAggregate;
using Calretec.ExpertEstimation.Dtos.Analysis.CodeFlow;
using System;

namespace Calretec.ExpertEstimation.Domain.Services.Analysis
{
    public interface ICodeFlowAnalysisDomainService
    {
        ICodeFlowCodeSetResult GetCodeFlowAnalysisForCodeSet(Guid projectId, CodeFlowConfigurationDto configuration);
    }
}
