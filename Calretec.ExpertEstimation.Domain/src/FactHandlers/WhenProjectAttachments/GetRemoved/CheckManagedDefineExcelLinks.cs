/*
 * Reacts to removed project attachments by having the managed define values checker re-check the
 * spreadsheet values of the affected project.
 */
using Calretec.ExpertEstimation.Domain.Facts.ProjectAttachments;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Services.Check.ExcelLinkValues;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenProjectAttachments.GetRemoved
{
    public class CheckManagedDefineExcelLinks : EventHandlerBase, IHandle<ProjectAttachmentsRemoved>
    {
        private readonly IManagedDefineValuesCheckerDomainService _managedDefineValuesCheckerDomainService;

        public CheckManagedDefineExcelLinks(IManagedDefineValuesCheckerDomainService managedDefineValuesCheckerDomainService, IUnitOfWork unitOfWork) : base(unitOfWork)
        {
            _managedDefineValuesCheckerDomainService = managedDefineValuesCheckerDomainService;
        }

        public void Handle(ProjectAttachmentsRemoved fact)
        {
            // Only the project id is used. The checker is not told which attachments were removed,
            // so it works over the whole project.
            _managedDefineValuesCheckerDomainService.CheckSpreadsheetValues(fact.ProjectId);
        }
    }
}
