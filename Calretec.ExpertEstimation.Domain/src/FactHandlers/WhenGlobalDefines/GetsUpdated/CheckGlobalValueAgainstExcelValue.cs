/*
 * Reacts to a GlobalDefinesUpdated fact by asking the global define values checker to check the
 * spreadsheet values for the fact's project.
 */
using Calretec.ExpertEstimation.Domain.Facts.GlobalDefineFacts;
using Calretec.ExpertEstimation.Domain.FactHandlers.Base;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Services.Check.ExcelLinkValues;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenGlobalDefines.GetsUpdated
{
    public class CheckGlobalValueAgainstExcelValue: EventHandlerBase,
        IHandle<GlobalDefinesUpdated>,
        IHandleFacts
    {
        private readonly IGlobalDefineValuesCheckerDomainService _globalDefineValuesCheckerDomainService;

        public CheckGlobalValueAgainstExcelValue(
            IUnitOfWork unitOfWork,
            IGlobalDefineValuesCheckerDomainService globalDefineValuesCheckerDomainService
        ) : base(unitOfWork)
        {
            _globalDefineValuesCheckerDomainService = globalDefineValuesCheckerDomainService;
        }

        public void Handle(GlobalDefinesUpdated fact)
        {
            // The check runs immediately inside Handle, once for every fact, with no
            // deduplication. Only the project id is passed to the checker.
            _globalDefineValuesCheckerDomainService.CheckSpreadsheetValue(fact.ProjectId);
        }
    }
}
