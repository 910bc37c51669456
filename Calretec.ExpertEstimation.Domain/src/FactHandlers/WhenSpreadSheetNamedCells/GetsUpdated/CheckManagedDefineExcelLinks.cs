/*
 * On a named-cell update, has the managed define values checker check the spreadsheet values of
 * the fact's project. The handler forwards only the project id, so which spreadsheet or cells
 * changed is not known to the checker from this call.
 */
using Calretec.ExpertEstimation.Domain.Facts.NamedCellDefines;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Services.Check.ExcelLinkValues;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenSpreadSheetNamedCells.GetsUpdated
{
    public class CheckManagedDefineExcelLinks : EventHandlerBase, IHandle<NamedCellUpdated>
    {
        private readonly IManagedDefineValuesCheckerDomainService _managedDefineValuesCheckerDomainService;

        public CheckManagedDefineExcelLinks(IManagedDefineValuesCheckerDomainService managedDefineValuesCheckerDomainService, IUnitOfWork unitOfWork) : base(unitOfWork)
        {
            _managedDefineValuesCheckerDomainService = managedDefineValuesCheckerDomainService;
        }

        public void Handle(NamedCellUpdated fact)
        {
            _managedDefineValuesCheckerDomainService.CheckSpreadsheetValues(fact.ProjectId);
        }
    }
}
