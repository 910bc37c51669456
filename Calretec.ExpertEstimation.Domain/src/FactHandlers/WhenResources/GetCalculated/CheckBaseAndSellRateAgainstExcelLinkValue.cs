/*
 * Reacts to each ResourceResultsCalculated fact by asking the resource values checker service to
 * check the spreadsheet values of the fact's project. Nothing else from the fact is used.
 */
using JetBrains.Annotations;

using Calretec.ExpertEstimation.Domain.Facts.Resources;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Services.Check.ExcelLinkValues;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenResources.GetCalculated
{
    [UsedImplicitly]
    public class CheckBaseAndSellRateAgainstExcelLinkValue : EventHandlerBase, IHandle<ResourceResultsCalculated>
    {
        private readonly IResourceValuesCheckerDomainService _resourceValuesCheckerDomainService;

        public CheckBaseAndSellRateAgainstExcelLinkValue(
            IUnitOfWork unitOfWork,
            IResourceValuesCheckerDomainService resourceValuesCheckerDomainService
            )
            : base(unitOfWork)
        {
            _resourceValuesCheckerDomainService = resourceValuesCheckerDomainService;
        }

        /// <summary>
        /// Only the fact's project id is passed on; the changed results carried by the fact are not
        /// handed to the checker.
        /// </summary>
        public void Handle(ResourceResultsCalculated fact)
        {
            _resourceValuesCheckerDomainService.CheckSpreadsheetValues(fact.ProjectId);
        }
    }
}
