/*
 * When a spreadsheet named cell is updated, reruns the resource values checker for the whole
 * project. Only the fact's project id is used, so the check covers the project rather than the
 * single changed cell.
 */
using Calretec.ExpertEstimation.Domain.Facts.NamedCellDefines;
using Calretec.ExpertEstimation.Domain.Services.Check.ExcelLinkValues;
using Calretec.ExpertEstimation.Domain.Interfaces;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenSpreadSheetNamedCells.GetsUpdated
{
    public class CheckBaseResourceBaseRateExcelLinkValues : EventHandlerBase, IHandle<NamedCellUpdated>
    {
        private readonly IResourceValuesCheckerDomainService _resourceValuesCheckerDomainService;

        public CheckBaseResourceBaseRateExcelLinkValues(
            IUnitOfWork unitOfWork,
            IResourceValuesCheckerDomainService resourceValuesCheckerDomainService)
            : base(unitOfWork)
        {
            _resourceValuesCheckerDomainService = resourceValuesCheckerDomainService;
        }

        public void Handle(NamedCellUpdated fact)
        {
            _resourceValuesCheckerDomainService.CheckSpreadsheetValues(fact.ProjectId);
        }
    }
}
