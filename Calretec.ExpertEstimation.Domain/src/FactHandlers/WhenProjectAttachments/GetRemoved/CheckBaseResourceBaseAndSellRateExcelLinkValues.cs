/*
 * Reacts to removed project attachments by asking the resource values checker to re-check the
 * project's spreadsheet values. It uses only the project id from the fact; the removed attachments
 * themselves are not passed on.
 */
using Calretec.ExpertEstimation.Domain.Facts.ProjectAttachments;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Services.Check.ExcelLinkValues;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenProjectAttachments.GetRemoved
{
    public class CheckBaseResourceBaseAndSellRateExcelLinkValues : EventHandlerBase, IHandle<ProjectAttachmentsRemoved>
    {
        private readonly IResourceValuesCheckerDomainService _resourceValuesCheckerDomainService;

        public CheckBaseResourceBaseAndSellRateExcelLinkValues(IUnitOfWork unitOfWork, IResourceValuesCheckerDomainService resourceValuesCheckerDomainService) : base(unitOfWork)
        {
            _resourceValuesCheckerDomainService = resourceValuesCheckerDomainService;
        }

        public void Handle(ProjectAttachmentsRemoved fact)
        {
            // This runs once for the whole project, not once per attachment, so one call covers
            // any number of removed attachments.
            _resourceValuesCheckerDomainService.CheckSpreadsheetValues(fact.ProjectId);
        }
    }
}
