/*
 * Reacts to a change in a resource's base-rate link to a named spreadsheet cell by asking the
 * resource values checker service to check the spreadsheet values of the fact's project.
 */
using Calretec.ExpertEstimation.Domain.Facts.Resources;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Services.Check.ExcelLinkValues;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAResource.ChangesBaseRateNameCellLinks
{
    public class ReevaluateSpreadsheetValues : EventHandlerBase, IHandle<ResourceBaseRateLinkedToNamedCellChanged>, IHandleFacts
    {

        private readonly IResourceValuesCheckerDomainService _resourceValuesCheckerDomainService;

        public ReevaluateSpreadsheetValues(IUnitOfWork unitOfWork, IResourceValuesCheckerDomainService resourceValuesCheckerDomainService) : base(unitOfWork)
        {
            _resourceValuesCheckerDomainService = resourceValuesCheckerDomainService;
        }

        public void Handle(ResourceBaseRateLinkedToNamedCellChanged fact)
        {
            // Only the project id is used, so the whole project is checked. Runs once per fact, so
            // several link changes in one batch call the check once each.
            _resourceValuesCheckerDomainService.CheckSpreadsheetValues(fact.ProjectId);
        }
    }
}
