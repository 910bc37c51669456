/*
 * Checks that the export settings name each required field and that every chosen id is a user
 * column of the project. Check gathers the project's resource and schedule columns into one id
 * list. It then tests the code set, level codes, item code, resource code and resource category in
 * that order, adding one error per problem. A missing project is the only case that stops it
 * before any test runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Checks.Export;
using Calretec.ExpertEstimation.Domain.Entities.ProjectAggregate;
using Calretec.ExpertEstimation.Domain.FactHandlers;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Domain.CheckHandlers.WhenCheckingIfAProject.CanBeExportedToCoins
{
    public sealed class CheckRequiredFieldsArePresent : CheckHandlerBase, ICarryOutChecks<CanExportToCoinsCheck>
    {
        #region Fields

        private readonly IProjectRepository _projectRepository;

        #endregion

        #region Constructors

        public CheckRequiredFieldsArePresent(IProjectRepository projectRepository)
            => _projectRepository = projectRepository;

        #endregion

        #region Methods

        public void Check(CanExportToCoinsCheck check)
        {
            List<UserColumn> userColumns;
            // With no project, nothing is reported here.
            if (!TryGetUserColumns(check.ProjectId, out userColumns))
                return;

            // Resource and schedule column ids are mixed in one list, so a level or resource id
            // passes if it names a column of either kind.
            Guid[] userColumnIds = userColumns.Select(userColumn => userColumn.Id).ToArray();

            if (!check.ValidationDto.CodeSetId.HasValue)
                check.Errors.Add("Code Set must be defined");

            // If level 1 is absent or null, only that error is added and the other levels are not
            // inspected. Otherwise every entry is checked, level 1 included. For example, {1: an
            // existing id, 2: null} adds only the Level 2 error.
            if (!check.ValidationDto.LevelCodeIds.GetValueOrDefault(1).HasValue)
                check.Errors.Add("Level 1 Code must be defined");
            else
                foreach (var pair in check.ValidationDto.LevelCodeIds)
                {
                    int level = pair.Key;
                    Guid? userColumnId = pair.Value;

                    if (userColumnId is null || !userColumnIds.Contains(userColumnId.Value))
                        check.Errors.Add($"Selected User Column for Level {level} must exist");
                }

            // An item code id equal to Guid.Empty is not checked at all; any other value must be a
            // known column id.
            if (check.ValidationDto.ItemCodeId != Guid.Empty &&
                !userColumnIds.Contains(check.ValidationDto.ItemCodeId))
                check.Errors.Add("Selected User Column for Item Code must exist");

            if (!check.ValidationDto.ResourceCodeId.HasValue)
                check.Errors.Add("Resource Code must be defined");
            else if (!userColumnIds.Contains(check.ValidationDto.ResourceCodeId.Value))
                check.Errors.Add("Selected User Column for Resource Code must exist");

            // This is the last test, so the early return only skips the existence test, which a
            // null id could not pass anyway.
            if (!check.ValidationDto.ResourceCategoryId.HasValue)
            {
                check.Errors.Add("Resource Category must be defined");
                return;
            }

            if (!userColumnIds.Contains(check.ValidationDto.ResourceCategoryId.Value))
                check.Errors.Add("Selected User Column for Resource Category must exist");
        }

        /// <summary>
        /// Resource columns are added before schedule columns. The order does not affect the
        /// Contains tests in Check.
        /// </summary>
        private bool TryGetUserColumns(Guid projectId, out List<UserColumn> userColumns)
        {
            userColumns = null;

            var project = _projectRepository.GetForRead(projectId);
            if (project is null)
                return false;

            userColumns = new List<UserColumn>();
            userColumns.AddRange(project.ProjectUserColumns.ResourceUserColumns);
            userColumns.AddRange(project.ProjectUserColumns.ScheduleUserColumns);
            return true;
        }

        #endregion
    }
}
