/*
 * Answers two spreadsheet checks on managed defines in the project of the current request. The
 * first says whether managed defines reference given spreadsheets, and the second gives
 * information on the managed defines linked to them. Both methods take the project id from the
 * injected current context rather than the request, and pass the request's spreadsheet ids to one
 * checker domain service.
 */
using Calretec.ExpertEstimation.Domain.Services.Check.ExcelLinkValues;
using Calretec.ExpertEstimation.Dtos.ProjectAttachments.ManagedDefinesLinkedToSpreadsheetDtos;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.WebServices.Contracts;

namespace Calretec.ExpertEstimation.Server.WebServices.Implementation.Query
{
    public partial class ManagedDefineChecksQueryService : IManagedDefineChecksQueryService
    {
        private readonly ICurrentContext _currentContext;

        public ManagedDefineChecksQueryService(IManagedDefineValuesCheckerDomainService managedDefineValuesCheckerDomainService, ICurrentContext currentContext)
        {
            _managedDefineValuesCheckerDomainService = managedDefineValuesCheckerDomainService;
            _currentContext = currentContext;
        }

        /// <summary>
        /// Wraps the domain result in a new response; the caller supplies the spreadsheet ids but
        /// not the project.
        /// </summary>
        public DoManagedDefinesReferenceSpreadsheetsResponse DoManagedDefinesReferenceSpreadsheets(
            DoManagedDefinesReferenceSpreadsheetsRequest request)
        {
            return new DoManagedDefinesReferenceSpreadsheetsResponse
            {
                Result = _managedDefineValuesCheckerDomainService.DoManagedDefinesReferenceSpreadsheets(
                    _currentContext.ProjectId,
                    request.SpreadsheetIds)
            };
        }

        /// <summary>
        /// Unlike the method above, returns the domain service's response object as it is, without
        /// wrapping it.
        /// </summary>
        public SpreadsheetLinkedManagedDefinesResponse GetLinkedManagedDefineInformation(
            CheckSpreadsheetLinkedManagedDefinesRequest request)
        {
            return _managedDefineValuesCheckerDomainService.GetLinkedManagedDefineInformation(
                _currentContext.ProjectId,
                request.SpreadsheetIds
            );
        }
    }
}
