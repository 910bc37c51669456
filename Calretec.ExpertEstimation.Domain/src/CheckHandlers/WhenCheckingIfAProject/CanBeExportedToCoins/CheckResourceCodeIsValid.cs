/*
 * Validates the resource user column chosen as the resource code before export. Resources are
 * loaded through the base class and the column is loaded from the project. Each resource's value
 * in that column then goes through a length check and a presence check. Any failure is added to
 * the check's errors, and both checks run, so one call can add two messages.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using Calretec.ExpertEstimation.Domain.CheckHandlers.WhenCheckingIfAProject.CanBeExportedToCoins.Concerns;
using Calretec.ExpertEstimation.Domain.Checks.Export;
using Calretec.ExpertEstimation.Domain.Entities.ProjectAggregate;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Models;
using Calretec.ExpertEstimation.WebServices.ProjectManagement.ExportToCoins;

namespace Calretec.ExpertEstimation.Domain.CheckHandlers.WhenCheckingIfAProject.CanBeExportedToCoins {
    [UsedImplicitly]
    public sealed class CheckResourceCodeIsValid : CheckResourcesBase {
        private const string Field = "Resource Code";
        private const int MaxLength = 16;

        private readonly IProjectRepository _projectRepository;

        public CheckResourceCodeIsValid(IResourceScheduleRepository resourceRepository, IProjectRepository projectRepository)
            : base(resourceRepository) {
            _projectRepository = projectRepository;
        }

        public override void Check(CanExportToCoinsCheck check) {
            var projectId = check.ProjectId;
            var resourceCodeId = check.ValidationDto.ResourceCodeId;

            // Either lookup failing ends the check with no messages. That happens when there are
            // no resources, no project, or no resource column whose id equals ResourceCodeId, and
            // a null ResourceCodeId matches no column.
            if (!TryGetResources(projectId, out var resources) || !TryGetColumn(projectId, resourceCodeId, out var userColumn)) {
                return;
            }

            string maxLengthError;
            if (!ValidateMaxLength(userColumn, resources, out maxLengthError)) {
                check.Errors.Add(maxLengthError);
            }

            string presenceError;
            if (!ValidatePresence(userColumn, resources, out presenceError)) {
                check.Errors.Add(presenceError);
            }
        }

        /// <summary>
        /// A trimmed value longer than 16 characters fails. Blank or missing values pass here and
        /// are left to ValidatePresence. The label combines Field with the column's name, for
        /// example "Resource Code (Code)".
        /// </summary>
        private static bool ValidateMaxLength(IUserDefinedColumn userColumn, IEnumerable<IResource> resources, out string error) {
            return CheckMaxLength<IResource>.IsValid(
                $"{Field} ({userColumn.Name})",
                MaxLength,
                resources,
                resource => resource.Name,
                resource => resource.UserColumnValues.GetValueOrDefault(userColumn.Id),
                out error
            );
        }

        /// <summary>
        /// A resource whose value for the column is missing or only whitespace fails, and that
        /// resource's Name is listed in the message.
        /// </summary>
        private static bool ValidatePresence(IUserDefinedColumn userColumn, IEnumerable<IResource> resources, out string error) {
            return CheckPresence<IResource>.IsValid(
                $"{Field} ({userColumn.Name})",
                resources,
                resource => resource.Name,
                resource => resource.UserColumnValues.GetValueOrDefault(userColumn.Id),
                out error
            );
        }

        /// <summary>
        /// The column is searched for by id among the project's resource user columns only. A null
        /// project leaves userColumn null and the method returns false.
        /// </summary>
        private bool TryGetColumn(Guid projectId, Guid? userColumnId, out IUserDefinedColumn userColumn) {
            var project = _projectRepository.GetForRead(projectId, true);
            userColumn = project?.ProjectUserColumns.ResourceUserColumns.FirstOrDefault(a => a.Id == userColumnId);

            return userColumn != null;
        }
    }
}
