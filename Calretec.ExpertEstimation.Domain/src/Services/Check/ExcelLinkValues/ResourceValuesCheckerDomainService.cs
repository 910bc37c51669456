/*
 * Compares the base and sell rates of a project's resources with the spreadsheet named cells they
 * are linked to, then queues a replacement of the project's spreadsheet-value messages with the
 * results. CheckSpreadsheetValues builds a lookup from attachment id to that attachment's named
 * cells, selects resources linked by either rate, and runs the matching check for each linked
 * rate. Each check resolves its cell through GetSpreadsheetValue. It adds a message when the cell
 * cannot be found or its value differs from the resource's rate.
 */
using Calretec.ExpertEstimation.Domain.Entities.ProjectAttachmentsAggregate;
using Calretec.ExpertEstimation.Domain.Entities.ResourceScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Services.Creation;
using Calretec.ExpertEstimation.Dtos.ProjectAttachments;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.ProjectMessageTypes;
using Calretec.ExpertEstimation.ProjectMessageTypes.BaseResource;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Calretec.ExpertEstimation.Domain.Services.Check.ExcelLinkValues
{
    public class ResourceValuesCheckerDomainService : DomainServiceThatWritesAggregates, IResourceValuesCheckerDomainService
    {
        private readonly IResourceScheduleRepository _resourceScheduleRepository;
        private readonly IProjectAttachmentRepository _projectAttachmentRepository;
        private readonly IProjectMessageManagementDomainService _projectMessageManagementDomainService;

        public ResourceValuesCheckerDomainService(IUnitOfWork unitOfWork,
            IResourceScheduleRepository resourceScheduleRepository, IProjectAttachmentRepository projectAttachmentRepository,
            IProjectMessageManagementDomainService projectMessageManagementDomainService) : base(unitOfWork)
        {
            _resourceScheduleRepository = resourceScheduleRepository;
            _projectAttachmentRepository = projectAttachmentRepository;
            _projectMessageManagementDomainService = projectMessageManagementDomainService;
        }

        public void CheckSpreadsheetValues(System.Guid projectId)
        {
            var projectAttachments = _projectAttachmentRepository.GetForRead(projectId);
            // Each attachment's name-to-value dictionary is wrapped in Lazy. It is built only the
            // first time a resource links to that attachment and is reused for later lookups.
            var spreadsheetLookup = projectAttachments.Items.ToDictionary(
                i => i.Id,
                i => new Lazy<Dictionary<string, decimal>>(() => i.NamedCellDefineList.Items.ToDictionary(j => j.Name, j => j.Value)));

            // Resources linked by neither rate are excluded up front. A resource linked by both
            // rates is checked twice and can yield two messages.
            var resourcesWithAttachments =
                _resourceScheduleRepository.GetForRead(projectId)
                    .GetResourcesOfType<IBaseResource>()
                    .Where(i => i.BaseRateExcelCellIdentifier != null ||
                                 i.SellRateExcelCellIdentifier != null)
                    .ToArray();

            List<ProjectMessage> projectMessages = new List<ProjectMessage>();

            foreach (var resource in resourcesWithAttachments)
            {
                if (resource.BaseRateExcelCellIdentifier != null)
                {
                    CheckBaseRateLinks(resource, spreadsheetLookup, projectMessages);
                }

                if (resource.SellRateExcelCellIdentifier != null)
                {
                    CheckSellRateLinks(resource, spreadsheetLookup, projectMessages);
                }
            }

            // The replacement is queued on the unit of work rather than run here. An empty array
            // is passed when every linked rate matches its cell.
            UnitOfWork.AddProjectMessageUpdateCallback(() =>
            {
                _projectMessageManagementDomainService.ReplaceMessagesForProjectSource(projectId,
                    ProjectMessageSource.SpreadsheetValuesTypes, projectMessages.ToArray());
            });
        }

        /// <summary>
        /// A missing cell produces the doesn't-contain-named-cell message and skips the value
        /// comparison. Otherwise the decimals are compared numerically, so a BaseRate of 12.50
        /// matches a cell value of 12.5 and adds nothing.
        /// </summary>
        private void CheckBaseRateLinks(IBaseResource resource,
            Dictionary<System.Guid, Lazy<Dictionary<string, decimal>>> spreadsheetLookup,
            List<ProjectMessage> projectMessages)
        {
            var spreadsheetValue = GetSpreadsheetValue(resource.BaseRateExcelCellIdentifier, spreadsheetLookup);
            if (spreadsheetValue == null)
            {
                projectMessages.Add(new BaseResourceBaseRateLinkedToSpreadsheetDoesntContainNamedCellProjectMessage(
                    resource.Name, resource.BaseRateExcelCellIdentifier.ToDisplayString(), resource.Id));
            }
            else if (resource.BaseRate != spreadsheetValue.Value)
            {
                projectMessages.Add(new BaseResourceBaseRateValueOutOfSyncProjectMessage(
                    resource.Name, resource.BaseRate,
                    resource.BaseRateExcelCellIdentifier.ToDisplayString(), spreadsheetValue, resource.Id));
            }
        }

        /// <summary>
        /// Mirrors CheckBaseRateLinks for the sell rate, using its own message types.
        /// </summary>
        private void CheckSellRateLinks(IBaseResource resource,
            Dictionary<System.Guid, Lazy<Dictionary<string, decimal>>> spreadsheetLookup,
            List<ProjectMessage> projectMessages)
        {
            var spreadsheetValue = GetSpreadsheetValue(resource.SellRateExcelCellIdentifier, spreadsheetLookup);
            if (spreadsheetValue == null)
            {
                projectMessages.Add(
                    new BaseResourceSellRateLinkedToSpreadsheetDoesntContainNamedCellProjectMessage(resource.Name,
                        resource.SellRateExcelCellIdentifier.ToDisplayString(), resource.Id));
            }
            else if (resource.SellRate != spreadsheetValue.Value)
            {
                projectMessages.Add(new BaseResourceSellRateValueOutOfSyncProjectMessage(
                    resource.Name, resource.SellRate,
                    resource.SellRateExcelCellIdentifier.ToDisplayString(), spreadsheetValue,
                    resource.Id));
            }
        }

        /// <summary>
        /// Returns null when the link cannot be resolved, either because the attachment id is
        /// absent from the project's attachments or because that attachment has no cell named
        /// NameCell. Callers report both cases the same way. Reading Value here is what builds the
        /// attachment's dictionary on first use.
        /// </summary>
        private static decimal? GetSpreadsheetValue(ExcelCellIdentifier excelCellIdentifier,
            Dictionary<System.Guid, Lazy<Dictionary<string, decimal>>> spreadsheetLookup)
        {
            if (!spreadsheetLookup.TryGetValue(excelCellIdentifier.AttachmentId, out var cellIdentifierDictionary))
            {
                return null;
            }


            if (!cellIdentifierDictionary.Value.TryGetValue(excelCellIdentifier.NameCell, out var value))
            {
                return null;
            }

            return value;
        }
    }
}
