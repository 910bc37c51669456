/*
 * Converts a code set's daily code-flow results into a response DTO with one row per daily result,
 * summing each row's resource values and cost resource values across every resource type and
 * resource; a null input yields a response with an empty, non-null results list.
 */
using Calretec.ExpertEstimation.Domain.Entities.CodeFlowResultsAggregate;
using Calretec.ExpertEstimation.Dtos.Analysis.CodeFlow;
using System.Collections.Generic;
using System.Linq;

namespace Calretec.ExpertEstimation.Domain.Services.Dtos
{
    public class CodeFlowDtoDomainService : DomainService, ICodeFlowDtoDomainService
    {
        public GetCodeFlowResponse ToResponse(ICodeFlowCodeSetResult results)
        {
            var codeFlowDto = new CodeFlowDto { Results = new List<CodeFlowCodeResultDto>() };

            if (results == null)
            {
                return new GetCodeFlowResponse { CodeFlowDto = codeFlowDto };
            }

            var codeResultDtos = results.DailyResults
                .Select(i =>
                    new CodeFlowCodeResultDto
                    {
                        CodeId = i.CodeId,
                        PeriodEndDate = i.PeriodEndDate,
                        PeriodNumber = i.PeriodNumber,
                        ScheduleItemId = i.ScheduleItemId,
                        Income = i.Income,
                        ClaimIncome = i.ClaimIncome,
                        ResourceValue = i.ResourceTypeDailyResultByResourceType.Sum(j => j.ResourceValueByResourceId.Values.Sum()),
                        CostResourceValue = i.ResourceTypeDailyResultByResourceType.Sum(j => j.CostResourceValueByResourceId.Values.Sum())
                    })
                .ToList();

            codeFlowDto.Results = codeResultDtos;

            var response = new GetCodeFlowResponse { CodeFlowDto = codeFlowDto };

            return response;
        }

    }
}
