/*
 * Declares building the code flow response DTO from one code set's code flow result.
 */
using Calretec.ExpertEstimation.Dtos.Analysis.CodeFlow;
using Calretec.ExpertEstimation.Domain.Entities.CodeFlowResultsAggregate;

namespace Calretec.ExpertEstimation.Domain.Services.Dtos;

public interface ICodeFlowDtoDomainService
{
    GetCodeFlowResponse ToResponse(ICodeFlowCodeSetResult results);
}
