/*
 * Converts calculated subcontractor comparison results into DTOs and queues them to clients in one
 * message per fact. Handle walks two levels. Each subcontractor result, with its item DTOs,
 * becomes a subcontractor DTO through GetSubcontractorCalculatedDto. The comparison DTO is then
 * assembled from the outcome and that list. The arrays keep the order of the fact's collections.
 */
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Facts.SubcontractorComparison;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Dtos.SubcontractorComparison;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.WebServices.Messages.SubcontractorComparisons;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenSubcontractorComparisonResults.GetCalculated
{
    public sealed class QueueMessageToClients : EventHandlerBase, IHandle<SubcontractorComparisonResultsCalculated>
    {
        public QueueMessageToClients(IUnitOfWork unitOfWork) : base(unitOfWork) { }
        public void Handle(SubcontractorComparisonResultsCalculated fact)
        {
            // Lists are sized from the source counts. For a fact with two comparisons, this list
            // ends with exactly two DTOs, one per outcome.
            var calculatedDtos = new List<SubcontractorComparisonCalculatedDto>(fact.Results.Count);

            foreach (ISubcontractorComparisonCalculationResult calculationOutcome in fact.Results)
            {
                var subcontractorDtos = new List<SubcontractorCalculatedDto>(calculationOutcome.Results.Count);

                foreach (ISubcontractorCalculationResult subcontractorCalculationResult in calculationOutcome.Results)
                {
                    SubcontractorCalculatedDto subcontractorDto =
                        GetSubcontractorCalculatedDto(subcontractorCalculationResult);

                    subcontractorDtos.Add(subcontractorDto);
                }

                // From is given the list that has already been converted, so each comparison DTO
                // is built only after all of its subcontractors are converted.
                SubcontractorComparisonCalculatedDto calculatedDto =
                    SubcontractorComparisonCalculatedDto.From(calculationOutcome, subcontractorDtos);

                calculatedDtos.Add(calculatedDto);
            }


            // A message is queued even when the fact has no results; it then carries an empty
            // array.
            this.UnitOfWork.QueueMessage(
                new SubcontractorComparisonResultsCalculatedMessage(
                    fact.ProjectId,
                    calculatedDtos.ToArray()
                )
            );
        }

        private static SubcontractorCalculatedDto GetSubcontractorCalculatedDto(ISubcontractorCalculationResult subcontractorResult)
        {
            var subcontractorItemCalculatedDtos = subcontractorResult.Results.Select(SubcontractorItemCalculatedDto.From).ToArray();

            // The independent cost estimate total is read from the nested calculation result. The
            // allocated total and the other figures come straight from the subcontractor result.
            var subcontractorCalculatedDto = new SubcontractorCalculatedDto(subcontractorResult.Id,
                                                                            subcontractorResult.Total,
                                                                            subcontractorResult.QuotedTotalFactored,
                                                                            subcontractorResult.SelfPerformingTotal,
                                                                            subcontractorResult.IndependentCostEstimateCalculationResult.Total,
                                                                            subcontractorResult.IndependentCostEstimateAllocatedTotal,
                                                                            subcontractorResult.PercentageDifference,
                                                                            subcontractorResult.Rank,
                                                                            subcontractorItemCalculatedDtos);

            return subcontractorCalculatedDto;
        }
    }
}
