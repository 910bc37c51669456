/*
 * Checks every project resource's value in the column chosen as resource category, reporting a
 * length error and a presence error independently. Check loads the resources through the base
 * class, then looks up the chosen id among the project's resource columns. If either step fails it
 * returns without adding an error. Each resource's value is read from its UserColumnValues by
 * column id, and the resource is labelled by its name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Checks.Export;
using Calretec.ExpertEstimation.Domain.CheckHandlers.WhenCheckingIfAProject.CanBeExportedToCoins.Concerns;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Models;

namespace Calretec.ExpertEstimation.Domain.CheckHandlers.WhenCheckingIfAProject.CanBeExportedToCoins
{
    public sealed class CheckResourceCategoryIsValid : CheckResourcesBase
    {
        #region Fields

        private const string Field = "Resource Category";
        /// <summary>
        /// Passed to CheckMaxLength as its length limit for category values.
        /// </summary>
        private const int MaxLength = 2;

        private readonly IProjectRepository _projectRepository;

        #endregion

        #region Constructors

        public CheckResourceCategoryIsValid
            (IResourceScheduleRepository resourceRepository, IProjectRepository projectRepository)
            : base(resourceRepository)
        {
            _projectRepository = projectRepository;
        }

        #endregion

        #region Methods

        public override void Check(CanExportToCoinsCheck check)
        {
            Guid projectId = check.ProjectId;
            Guid? userColumnId = check.ValidationDto.ResourceCategoryId;

            IEnumerable<IResource> resources;
            if (!TryGetResources(projectId, out resources))
                return;

            IUserDefinedColumn userColumn;
            // A null ResourceCategoryId matches no column, so it ends the check here without an
            // error. CheckRequiredFieldsArePresent is the handler that reports it as undefined.
            if (!TryGetColumn(projectId, userColumnId, out userColumn))
                return;

            // The length test runs before the presence test here, the reverse of the level code
            // handler, so errors are added in that order.
            if (!ValidateMaxLength(userColumn, resources, out var error))
                check.Errors.Add(error);

            if (!ValidatePresence(userColumn, resources, out error))
                check.Errors.Add(error);
        }

        private static bool ValidateMaxLength
        (
            IUserDefinedColumn userColumn,
            IEnumerable<IResource> resources,
            out string error
        )
        {
            // For a column named Category, the label reads "Resource Category (Category)", and
            // each resource is identified by its Name.
            return CheckMaxLength<IResource>.IsValid(
                $"{Field} ({userColumn.Name})",
                MaxLength,
                resources,
                resource => resource.Name,
                resource => resource.UserColumnValues.GetValueOrDefault(userColumn.Id),
                out error
            );
        }

        private static bool ValidatePresence
        (
            IUserDefinedColumn userColumn,
            IEnumerable<IResource> resources,
            out string error
        )
            => CheckPresence<IResource>.IsValid
            (
                $"{Field} ({userColumn.Name})",
                resources,
                resource => resource.Name,
                resource => resource.UserColumnValues.GetValueOrDefault(userColumn.Id),
                out error
            );

        private bool TryGetColumn(Guid projectId, Guid? userColumnId, out IUserDefinedColumn userColumn)
        {
            // A missing project gives null through ?. so the method returns false. Only resource
            // columns are searched, and FirstOrDefault takes the first match if ids repeat.
            userColumn = _projectRepository.GetForRead(projectId)?.ProjectUserColumns.ResourceUserColumns.FirstOrDefault
            (
                column => column.Id == userColumnId
            );

            return userColumn is not null;
        }

        #endregion
    }
}
