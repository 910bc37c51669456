/*
 * Lists every place a project's quotation comparisons refer to a resource. These are each
 * comparison's resource list, tagged with the comparison id, and each quoter's independent cost
 * estimate lines that carry a resource, tagged with the quoter id.
 */
using Calretec.ExpertEstimation.Domain.Models.QuotationComparisons;
using Calretec.ExpertEstimation.Domain.Services.Controller.QuotationComparisons;
using Calretec.ExpertEstimation.Dtos.Resources;
using Calretec.ExpertEstimation.Enums.Resources;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Calretec.ExpertEstimation.Domain.Services.Analysis.ResourceAssignmentLocatorStrategies
{
    public class QuotationComparisonResourceAssignmentLocationStrategy : ILocateResourceAssignment
    {
        private readonly IQuotationComparisonControllerService _quotationComparisonControllerService;

        public QuotationComparisonResourceAssignmentLocationStrategy(IQuotationComparisonControllerService quotationComparisonControllerService)
        {
            _quotationComparisonControllerService = quotationComparisonControllerService;
        }

        public ResourceAssignmentResultDto[] LocateResourceAssignments(Guid projectId)
        {
            IQuotationComparisonDomainModel[] comparisons = _quotationComparisonControllerService.GetForRead(projectId, false);
            List<ResourceAssignmentResultDto> result = new List<ResourceAssignmentResultDto>();

            foreach (var comparison in comparisons)
            {
                // Each comparison resource gives one result whose item id is the comparison
                // itself; AddRange runs the query straight away.
                var calculatedResult = comparison.Resources.Select(qcRes => new ResourceAssignmentResultDto()
                {
                    ResourceId = qcRes.ResourceId,
                    ItemId = comparison.Id,
                    Location = ResourceAssignmentLocation.QuotationComparisonResources,
                });
                result.AddRange(calculatedResult);

                foreach (var quoter in comparison.QuoterList.Quoters)
                {
                    // Lines without a resource id are dropped, so the Value read below never meets
                    // null.
                    var quoterEstimate = quoter.IndependentCostEstimate.Lines.Where(cel => cel.ResourceId != null).ToArray();
                    result.AddRange(quoterEstimate.Select(line => new ResourceAssignmentResultDto()
                    {
                        ResourceId = line.ResourceId.Value,
                        ItemId = quoter.Id,
                        Location = ResourceAssignmentLocation.QuotationComparisonCostEstimate,
                    }));
                }
            }

            return result.ToArray();
        }
    }
}
