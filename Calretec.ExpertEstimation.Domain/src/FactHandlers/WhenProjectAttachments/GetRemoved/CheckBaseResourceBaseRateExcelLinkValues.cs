/*
 * Handles the attachment-removal fact by passing only its project id to the resource values
 * checker domain service, which does the actual checking.
 */
using Calretec.ExpertEstimation.Domain.Facts.ProjectAttachments;
using Calretec.ExpertEstimation.Domain.Services.Check.ExcelLinkValues;
using Calretec.ExpertEstimation.Domain.Interfaces;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenProjectAttachments.GetRemoved
{
    /// <summary>
    /// Removing attachments can take away spreadsheets that values link to, so the project's
    /// spreadsheet-linked values are checked again.
    /// </summary>
    public class CheckBaseResourceBaseRateExcelLinkValues : EventHandlerBase, IHandle<ProjectAttachmentsRemoved>
    {
        private readonly IResourceValuesCheckerDomainService _resourceValuesCheckerDomainService;

        /// <summary>
        /// The unit of work goes to the base class, and the checker is stored for Handle to use.
        /// </summary>
        public CheckBaseResourceBaseRateExcelLinkValues(
            IUnitOfWork unitOfWork,
            IResourceValuesCheckerDomainService resourceValuesCheckerDomainService)
            : base(unitOfWork)
        {
            _resourceValuesCheckerDomainService = resourceValuesCheckerDomainService;
        }

        public void Handle(ProjectAttachmentsRemoved fact)
        {
            // The whole project is checked again, not just the values tied to the removed
            // attachments, because only the project id is passed.
            _resourceValuesCheckerDomainService.CheckSpreadsheetValues(fact.ProjectId);
        }
    }
}
