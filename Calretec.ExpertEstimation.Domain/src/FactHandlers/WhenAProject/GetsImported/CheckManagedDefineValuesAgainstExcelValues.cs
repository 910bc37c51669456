/*
 * Handles ProjectImported by running the managed define values checker's spreadsheet value check
 * for the imported project.
 */
using Calretec.ExpertEstimation.Domain.Attributes;
using Calretec.ExpertEstimation.Domain.Facts.Project;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Services.Check.ExcelLinkValues;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAProject.GetsImported
{
    public class CheckManagedDefineValuesAgainstExcelValues : EventHandlerBase, IHandle<ProjectImported>
    {
        private readonly IManagedDefineValuesCheckerDomainService _valueChecker;

        public CheckManagedDefineValuesAgainstExcelValues(IManagedDefineValuesCheckerDomainService valueChecker, IUnitOfWork unitOfWork) : base(unitOfWork)
        {
            _valueChecker = valueChecker;
        }

        public void Handle(ProjectImported fact)
        {
            // The checker is given only the project id from the fact.
            _valueChecker.CheckSpreadsheetValues(fact.ProjectId);
        }
    }
}
