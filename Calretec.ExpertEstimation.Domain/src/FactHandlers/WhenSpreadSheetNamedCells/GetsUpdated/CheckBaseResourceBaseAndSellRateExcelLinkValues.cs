/*
 * When a spreadsheet named cell is updated, passes the project id to the resource values checker
 * service so it can check that project's spreadsheet values. The fact's added, removed and updated
 * lists are not passed on, so the checker gets no information about which cells changed.
 */
using Calretec.ExpertEstimation.Domain.Facts.NamedCellDefines;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Services.Check.ExcelLinkValues;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenSpreadSheetNamedCells.GetsUpdated
{
    public class CheckBaseResourceBaseAndSellRateExcelLinkValues : EventHandlerBase, IHandle<NamedCellUpdated>
    {
        private readonly IResourceValuesCheckerDomainService _resourceValuesCheckerDomainService;

        public CheckBaseResourceBaseAndSellRateExcelLinkValues(IUnitOfWork unitOfWork, IResourceValuesCheckerDomainService resourceValuesCheckerDomainService) : base(unitOfWork)
        {
            _resourceValuesCheckerDomainService = resourceValuesCheckerDomainService;
        }

        public void Handle(NamedCellUpdated fact)
        {
            _resourceValuesCheckerDomainService.CheckSpreadsheetValues(fact.ProjectId);
        }
    }
}
