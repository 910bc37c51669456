/*
 * Builds the margin view of a project from five per-project stores. The margin settings form the
 * base DTO, and the resource schedule supplies per-category folder margins. The direct and
 * overhead cost schedules supply additional margin settings, and the margin results supply the
 * overall total. Each store is read independently with GetForRead for the same project id. The
 * service keeps no state beyond the injected repositories, so every request reloads all five.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Extensions;
using Calretec.ExpertEstimation.Dtos;
using Calretec.ExpertEstimation.Dtos.Projects;
using Calretec.ExpertEstimation.Dtos.Projects.Query;
using Calretec.ExpertEstimation.Dtos.Resources;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Services.Query {
    /// <summary>
    /// A domain service for <see cref="IMarginSettings"/> queries.
    /// </summary>
    public class MarginQueryDomainService : DomainService, IMarginQueryDomainService {
        private readonly IMarginSettingsRepository _settingsRepository;
        private readonly IResourceScheduleRepository _resourceScheduleRepository;
        private readonly IDirectCostScheduleRepository _directCostScheduleRepository;
        private readonly IOverheadCostScheduleRepository _overheadCostScheduleRepository;
        private readonly IMarginResultsRepository _marginResultsRepository;

        /// <summary>
        /// Creates the <see cref="MarginQueryDomainService"/> service.
        /// </summary>
        /// <param name="marginSettingsRepository">
        /// <inheritdoc cref="_settingsRepository"/>
        /// </param>
        /// <param name="resourceScheduleRepository">
        /// <inheritdoc cref="_resourceScheduleRepository"/>
        /// </param>
        /// <param name="directCostScheduleRepository">
        /// <inheritdoc cref="_directCostScheduleRepository"/>
        /// </param>
        /// <param name="overheadCostScheduleRepository">
        /// <inheritdoc cref="_overheadCostScheduleRepository"/>
        /// </param>
        /// <param name="marginResultsRepository">
        /// <inheritdoc cref="_marginResultsRepository"/>
        /// </param>
        public MarginQueryDomainService(
            IMarginSettingsRepository marginSettingsRepository,
            IResourceScheduleRepository resourceScheduleRepository,
            IDirectCostScheduleRepository directCostScheduleRepository,
            IOverheadCostScheduleRepository overheadCostScheduleRepository,
            IMarginResultsRepository marginResultsRepository) {
            _settingsRepository = marginSettingsRepository;
            _resourceScheduleRepository = resourceScheduleRepository;
            _directCostScheduleRepository = directCostScheduleRepository;
            _overheadCostScheduleRepository = overheadCostScheduleRepository;
            _marginResultsRepository = marginResultsRepository;
        }
        /// <inheritdoc/>
        public GetProjectMarginsResponse GetProjectMargins(RequestBase<GetProjectMarginsRequest> request) {
            Guid projectId = request.Request.ProjectId;
            // The settings DTO is the base object, and the three margin lists assigned below
            // overwrite whatever ToDto put in those properties.
            MarginDto marginDto = _settingsRepository.GetForRead(projectId, false).ToDto();

            IEnumerable<IUpdatableResourceFolder> categoryFolders = _resourceScheduleRepository.GetForRead(projectId, false)
                .CategoryFolders;
            // Each category folder becomes a FolderDto with its id, parent id and four margin
            // percentages: direct, overhead and their escalation variants. ToList builds the list
            // now instead of leaving a lazy query on the DTO.
            marginDto.ResourceCategoryMargins = categoryFolders.Select(f => new FolderDto {
                Name = f.Name,
                Id = f.Id,
                ParentId = f.ParentId,
                DirectMarginPercentage = f.DirectMarginPercentage,
                OverheadMarginPercentage = f.OverheadMarginPercentage,
                DirectEscalationMarginPercentage = f.DirectEscalationMarginPercentage,
                OverheadEscalationMarginPercentage = f.OverheadEscalationMarginPercentage
            }).ToList();

            var directCosts = _directCostScheduleRepository.GetForRead(projectId, false)
                .ItemsById.Values;
            // Direct cost items map one-to-one to MarginSettingDto values carrying the id, margin
            // type, the item type the margin applies to, and the margin value. Their order follows
            // the enumeration of ItemsById.Values.
            marginDto.AdditionDirectMargins = directCosts.Select(
                i => new MarginSettingDto(i.Id, i.MarginType, i.ApplyToItemType, i.MarginValue)).ToList();

            var overheadCosts = _overheadCostScheduleRepository.GetForRead(projectId, false)
                .ItemsById.Values;
            // Overhead cost items are mapped exactly like the direct ones, into their own list.
            marginDto.AdditionOverheadMargins = overheadCosts.Select(
                i => new MarginSettingDto(i.Id, i.MarginType, i.ApplyToItemType, i.MarginValue)).ToList();

            return new GetProjectMarginsResponse {
                Margins = marginDto,
                MarginTotal = GetMarginTotal(projectId)
            };
        }

        /// <summary>
        /// Reads the total from the project-level margin results. It is taken as stored, not
        /// recomputed from the settings gathered above.
        /// </summary>
        private decimal GetMarginTotal(Guid projectId) {
            var marginResults = _marginResultsRepository.GetForRead(projectId, false);
            return marginResults.ProjectMarginResults.MarginTotal;
        }
    }
}
