/*
 * After resource results are calculated, hands the project id to the resource values checker,
 * which compares values against the linked spreadsheet. The handler queues nothing itself. What
 * the check does with its findings is decided inside the checker.
 */
using Calretec.ExpertEstimation.Domain.Facts.Resources;
using Calretec.ExpertEstimation.Domain.Services.Check.ExcelLinkValues;
using Calretec.ExpertEstimation.Domain.Interfaces;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenResources.GetCalculated
{
    public class CheckBaseRateAgainstExcelLinkValue : EventHandlerBase, IHandle<ResourceResultsCalculated>
    {
        private readonly IResourceValuesCheckerDomainService _resourceValuesCheckerDomainService;

        public CheckBaseRateAgainstExcelLinkValue(IUnitOfWork unitOfWork, IResourceValuesCheckerDomainService resourceValuesCheckerDomainService) : base(unitOfWork)
        {
            _resourceValuesCheckerDomainService = resourceValuesCheckerDomainService;
        }

        public void Handle(ResourceResultsCalculated fact)
        {
            // Only the project id comes from the fact, so the check runs at project level rather
            // than per resource.
            _resourceValuesCheckerDomainService.CheckSpreadsheetValues(fact.ProjectId);
        }
    }
}
