/*
 * Gathers the choices offered for a Coins export of one project: its code sets and its resource
 * and schedule user columns. Execute reads the code sets, sorted by name, through the code set
 * repository. It reads the project's user columns through the project repository. It then reduces
 * every item to an id and description pair for selection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Entities.ProjectAggregate;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Dtos;
using Calretec.ExpertEstimation.Interfaces.CodeSets;
using Calretec.ExpertEstimation.WebServices.ProjectManagement.ExportToCoins;

namespace Calretec.ExpertEstimation.Domain.Services.CoinsExport
{
    public sealed class GetCoinsExportOptionsService : DomainService, IGetCoinsExportOptionsService
    {
        private readonly ICodeSetRepository _codeSetRepository;
        private readonly IProjectRepository _projectRepository;

        public GetCoinsExportOptionsService(ICodeSetRepository codeSetRepository, IProjectRepository projectRepository)
        {
            _codeSetRepository = codeSetRepository;
            _projectRepository = projectRepository;
        }

        public CoinsExportOptionsDto Execute(Guid projectId)
        {
            var codeSets = GetCodeSets(projectId);
            var projectUserColumns = GetUserColumns(projectId);

            // ToEntitySelectionDto is overloaded for code sets and for user columns, so each
            // Select picks its mapping by element type.
            return new CoinsExportOptionsDto
            {
                CodeSets = codeSets.Select(ToEntitySelectionDto).ToArray(),
                ResourceUserColumns = projectUserColumns.ResourceUserColumns.Select(ToEntitySelectionDto).ToArray(),
                ScheduleUserColumns = projectUserColumns.ScheduleUserColumns.Select(ToEntitySelectionDto).ToArray()
            };
        }

        private IEnumerable<ICodeSet> GetCodeSets(Guid projectId)
        {
            // The sorting happens here, so code sets come back in alphabetical order. User columns
            // are not sorted and keep the order in which the project holds them.
            return _codeSetRepository.GetForRead(projectId, true).Items.OrderBy(codeSet => codeSet.Name);
        }

        private ProjectUserColumns GetUserColumns(Guid projectId)
        {
            return _projectRepository.GetForRead(projectId, true).ProjectUserColumns;
        }

        private static EntitySelectionDto ToEntitySelectionDto(ICodeSet codeSet)
        {
            return new EntitySelectionDto
            {
                Id = codeSet.Id,
                Description = codeSet.Name
            };
        }

        private static EntitySelectionDto ToEntitySelectionDto(UserColumn userColumn)
        {
            return new EntitySelectionDto
            {
                Id = userColumn.Id,
                Description = userColumn.Name
            };
        }
    }
}
