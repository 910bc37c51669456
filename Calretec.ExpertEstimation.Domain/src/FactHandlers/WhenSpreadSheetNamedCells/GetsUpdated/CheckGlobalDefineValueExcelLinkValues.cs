/*
 * Reacts to a named-cell update by asking the global define values checker to check the
 * spreadsheet value for the fact's project. Only the project id crosses over; the spreadsheet id
 * and the changed-cell lists in the fact are ignored here.
 */
using Calretec.ExpertEstimation.Domain.Facts.NamedCellDefines;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Services.Check.ExcelLinkValues;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenSpreadSheetNamedCells.GetsUpdated
{
    public class CheckGlobalDefineValueExcelLinkValues : EventHandlerBase, IHandle<NamedCellUpdated>
    {
        private readonly IGlobalDefineValuesCheckerDomainService _globalDefineValuesCheckerDomainService;

        public CheckGlobalDefineValueExcelLinkValues(IUnitOfWork unitOfWork, IGlobalDefineValuesCheckerDomainService globalDefineValuesCheckerDomainService) : base(unitOfWork)
        {
            _globalDefineValuesCheckerDomainService = globalDefineValuesCheckerDomainService;
        }

        public void Handle(NamedCellUpdated fact)
        {
            _globalDefineValuesCheckerDomainService.CheckSpreadsheetValue(fact.ProjectId);
        }
    }
}
