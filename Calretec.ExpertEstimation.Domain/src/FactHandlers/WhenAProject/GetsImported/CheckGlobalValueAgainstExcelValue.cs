/*
 * Handles ProjectImported by asking the global define values checker to check spreadsheet values
 * for the imported project.
 */
using Calretec.ExpertEstimation.Domain.Attributes;
using Calretec.ExpertEstimation.Domain.Facts.Project;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Services.Check.ExcelLinkValues;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAProject.GetsImported
{
    public class CheckGlobalValueAgainstExcelValue : EventHandlerBase, IHandle<ProjectImported>
    {
        private readonly IGlobalDefineValuesCheckerDomainService _globalDefineValuesCheckerDomainService;

        public CheckGlobalValueAgainstExcelValue(IUnitOfWork unitOfWork, IGlobalDefineValuesCheckerDomainService globalDefineValuesCheckerDomainService) : base(unitOfWork)
        {
            _globalDefineValuesCheckerDomainService = globalDefineValuesCheckerDomainService;
        }

        public void Handle(ProjectImported fact)
        {
            // Only the project id from the fact is passed; the singular CheckSpreadsheetValue is
            // called here, unlike the managed define checker's plural method.
            _globalDefineValuesCheckerDomainService.CheckSpreadsheetValue(fact.ProjectId);
        }
    }
}
