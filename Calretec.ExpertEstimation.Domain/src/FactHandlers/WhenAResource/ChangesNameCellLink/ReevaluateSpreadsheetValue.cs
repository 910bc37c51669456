/*
 * Rechecks spreadsheet-linked values when a resource's named-cell link changes. The checker
 * service gets only the fact's project id, so the whole project is rechecked rather than just the
 * changed resource.
 */
using Calretec.ExpertEstimation.Domain.Facts.Resources;
using Calretec.ExpertEstimation.Domain.Services.Check.ExcelLinkValues;
using Calretec.ExpertEstimation.Domain.Interfaces;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAResource.ChangesNameCellLink
{
    public class ReevaluateSpreadsheetValue : EventHandlerBase, IHandle<ResourceLinkedToNamedCellChanged>, IHandleFacts
    {
        private readonly IResourceValuesCheckerDomainService _resourceValuesCheckerDomainService;

        public ReevaluateSpreadsheetValue(IUnitOfWork unitOfWork, IResourceValuesCheckerDomainService resourceValuesCheckerDomainService) : base(unitOfWork)
        {
            _resourceValuesCheckerDomainService = resourceValuesCheckerDomainService;
        }

        public void Handle(ResourceLinkedToNamedCellChanged fact)
        {
            // One check runs per fact, even when several facts come from the same project.
            _resourceValuesCheckerDomainService.CheckSpreadsheetValues(fact.ProjectId);
        }
    }
}
