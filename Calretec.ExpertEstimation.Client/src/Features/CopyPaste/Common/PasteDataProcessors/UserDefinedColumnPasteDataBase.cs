/*
 * Applies the user-defined column decisions of a paste in two steps. First it builds a map from
 * each pasted column id to the project column its values go to, or to null to drop them, creating
 * project columns through the command service where needed. Then it rewrites the keys of every
 * item's value dictionary through that map, in place. Conflicted columns are mapped after
 * equivalent ones, so their entry wins for a shared id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Client.Features.CopyPaste.Common.ConflictContexts;
using Calretec.ExpertEstimation.ClipboardModel;
using Calretec.ExpertEstimation.Dtos.Projects;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Calretec.ExpertEstimation.WebServices.Project;

namespace Calretec.ExpertEstimation.Client.Features.CopyPaste.Common.PasteDataProcessors
{
    /// <summary>
    /// Carries out the user-defined column decisions of a paste: creates the columns to keep that
    /// the project lacks, and moves each pasted item's values to the project's column ids, dropping
    /// the values of discarded columns.
    /// </summary>
    public abstract class UserDefinedColumnPasteDataBase : IHaveAProcessOrder
    {
        /// <summary>
        /// Which of the project's column sets the pasted columns go to.
        /// </summary>
        public enum Scope
        {
            Resource,
            Schedule
        }

        private readonly IProjectCommandService _projectCommandService;

        protected UserDefinedColumnPasteDataBase(IProjectCommandService projectCommandService)
        {
            _projectCommandService = projectCommandService;
        }

        public abstract int ProcessOrder { get; }

        protected void ProcessInternal(IEnumerable<IHaveUserDefineColumnValues> items,
            IEnumerable<UserDefinedColumnClipboardModel> pastedColumns,
            UserDefinedColumnConflictContext context,
            Scope scope)
        {
            // Without a context nothing has been decided, and the items are left unchanged.
            if (context == null)
            {
                return;
            }

            // Used only for the description of a created column. For a repeated id, the first
            // pasted column counts.
            var columnsById = (pastedColumns ?? Enumerable.Empty<UserDefinedColumnClipboardModel>())
                .GroupBy(c => c.Id)
                .ToDictionary(g => g.Key, g => g.First());

            // Pasted column id to the project's column id; null drops the values.
            var targetIds = new Dictionary<Guid, Guid?>();

            foreach (var column in context.EquivalentColumns)
            {
                targetIds[column.NewId] = column.ExistingId;
            }

            foreach (var column in context.ConflictedColumns.Keys)
            {
                if (context.GetDecision(column) == UserDefinedColumnResolutionDecision.Discard)
                {
                    targetIds[column.NewId] = null;
                    continue;
                }

                // A non-empty ExistingId means the project already has a column of that name, so
                // the kept values join it and no column is created.
                if (column.ExistingId != Guid.Empty)
                {
                    targetIds[column.NewId] = column.ExistingId;
                    continue;
                }

                columnsById.TryGetValue(column.NewId, out var pasted);
                var request = new CreateUserDefinedColumnRequest
                {
                    UserDefinedColumn = new UserDefinedColumnDto(column.Name, pasted?.Description, column.Reference)
                };
                // Each kept column the project lacks costs one create call, and the new column's
                // id becomes the target.
                var response = scope == Scope.Resource
                    ? _projectCommandService.CreateResourceUserDefinedColumn(request)
                    : _projectCommandService.CreateCostScheduleUserDefinedColumn(request);
                targetIds[column.NewId] = response.Id;
            }

            // items must not be null. Null items and items without values are skipped.
            foreach (var item in items.Where(i => i?.UserColumnValues != null))
            {
                var values = item.UserColumnValues;
                // The keys are copied first because the dictionary is changed inside the loop.
                foreach (var pastedId in values.Keys.ToList())
                {
                    // Ids outside the map, and ids mapped to themselves, keep their values.
                    if (!targetIds.TryGetValue(pastedId, out var targetId) || targetId == pastedId)
                    {
                        continue;
                    }

                    // For values {N: 5}: with N mapped to E they become {E: 5}, overwriting any
                    // value already under E; with N mapped to null they become empty.
                    var value = values[pastedId];
                    values.Remove(pastedId);
                    if (targetId.HasValue)
                    {
                        values[targetId.Value] = value;
                    }
                }
            }
        }
    }
}
