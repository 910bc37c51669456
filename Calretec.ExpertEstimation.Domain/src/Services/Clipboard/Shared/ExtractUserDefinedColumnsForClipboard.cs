/*
 * Picks out the project's user defined columns that the given sources actually use, for a
 * clipboard copy. Each source's column values are scanned, and a column counts as referenced when
 * at least one source holds a value for it that passes IsNotNullOrWhiteSpace. Project columns are
 * then walked in their given order, and each referenced one is copied into a clipboard model
 * carrying its id, description, name and reference.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.ClipboardModel;
using Calretec.ExpertEstimation.Domain.Entities.ProjectAggregate;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Models;

namespace Calretec.ExpertEstimation.Domain.Services.Clipboard.Shared
{
    /// <summary>
    /// Static class that unifies logic supporting user defined columns.
    /// </summary>
    public static class ExtractUserDefinedColumnsForClipboard
    {
        /// <summary>
        /// Gets a list of models representing data for user defined columns that are referenced in the reference defines provided from the given project.
        /// </summary>
        public static List<UserDefinedColumnClipboardModel> Execute(IEnumerable<UserColumn> projectColumns, IEnumerable<IReferenceUserDefinedColumns> referenceSources)
        {
            // Ids from all sources are pooled into one set, so a column referenced by several
            // sources is counted once.
            HashSet<Guid> referencedIds = referenceSources.SelectMany(ExtractReferencedUserDefinedColumnIds).ToHashSet();

            return projectColumns.SelectWhere(column =>
            {
                // Unreferenced columns yield null rather than a model.
                if (!referencedIds.Contains(column.Id))
                {
                    return null;
                }

                return ToClipboardModel(column);
            }).ToList();
        }

        private static IEnumerable<Guid> ExtractReferencedUserDefinedColumnIds(IReferenceUserDefinedColumns referenceSource)
        {
            // Aggregate folds the source's column values into one list, adding a key only when its
            // value is non-blank; e.g. values {A: "10", B: " "} yield just A.
            return referenceSource.UserColumnValues
                                  .Aggregate(new List<Guid>(), (referencedIds, reference) =>
                                  {
                                      Guid userDefinedColumnId = reference.Key;

                                      if (reference.Value.IsNotNullOrWhiteSpace())
                                      {
                                          referencedIds.Add(userDefinedColumnId);
                                      }

                                      return referencedIds;
                                  });
        }

        private static UserDefinedColumnClipboardModel ToClipboardModel(IUserDefinedColumn entity)
        {
            return new UserDefinedColumnClipboardModel
            {
                Id = entity.Id,
                Description = entity.Description,
                Name = entity.Name,
                Reference = entity.Reference
            };
        }
    }
}
