/*
 * Checks user-defined columns from a clipboard paste against the project's existing resource or
 * schedule columns and reports one conflict entry per candidate. Both public methods load the
 * chosen column list into an array and pass it with the candidates to GetConflicts. GetConflicts
 * sorts each candidate into one of three cases: no match, a match that is equivalent or shares
 * only the name, or a shared reference with a column that is not equivalent. Each case is turned
 * into a DTO by its own Build method, and the last case gets a new name and reference that are
 * unique against those already taken.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.ClipboardModel;
using Calretec.ExpertEstimation.Domain.Entities.ProjectAggregate;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Services.EquivalenceComparers;
using Calretec.ExpertEstimation.Dtos.UserDefinedColumns;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Models;

namespace Calretec.ExpertEstimation.Domain.Services.Query;

public sealed class UserDefinedColumnQueryDomainService : DomainService, IUserDefinedColumnQueryDomainService
{
    private readonly IProjectRepository _projectRepository;

    public UserDefinedColumnQueryDomainService(IProjectRepository projectRepository)
    {
        _projectRepository = projectRepository;
    }

    public IEnumerable<UserDefinedColumnConflictDto> GetResourceConflicts(Guid projectId,
        IEnumerable<UserDefinedColumnClipboardModel> candidates)
    {
        return GetConflicts(candidates, GetResourceUserDefinedColumns(projectId));
    }

    public IEnumerable<UserDefinedColumnConflictDto> GetScheduleConflicts(Guid projectId,
        IEnumerable<UserDefinedColumnClipboardModel> candidates)
    {
        return GetConflicts(candidates, GetScheduleUserDefinedColumns(projectId));
    }

    private static IEnumerable<UserDefinedColumnConflictDto> GetConflicts(
        IEnumerable<UserDefinedColumnClipboardModel> candidates, UserColumn[] currentColumns)
    {
        // These sets grow as candidates are handled, so names and references generated later avoid
        // those given out earlier. currentColumns itself never changes, so candidates are matched
        // only against the project's columns and never against each other.
        var takenNames = currentColumns.Select(column => column.Name).ToHashSet();
        var takenReferences = currentColumns.Select(column => column.Reference).ToHashSet();

        // Aggregate runs at once, and each branch adds exactly one entry, so the result has one
        // DTO per candidate, in input order.
        return candidates.Aggregate(new List<UserDefinedColumnConflictDto>(),
            (conflicts, candidate) =>
            {
                // If one column matches the name and another matches the reference, whichever
                // comes first in the array is used.
                var existingColumn =
                    currentColumns.FirstOrDefault(current =>
                        current.Name == candidate.Name ||
                        current.Reference == candidate.Reference);

                if (existingColumn == null)
                {
                    conflicts.Add(BuildNewConflict(candidate));
                    // Only the reference of a new column is reserved; its name is not added to
                    // takenNames.
                    takenReferences.Add(candidate.Reference);
                    return conflicts;
                }

                var comparer = new UserDefinedColumnComparer();
                comparer.Compare(candidate, existingColumn);

                // Covers equivalent columns and matches on name alone. Example: existing Name
                // "Cost", Reference "C1" against candidate "Cost", "C2" lands here, with
                // Conflicted true unless the comparer finds them equivalent.
                if (comparer.IsEquivalent || candidate.Reference != existingColumn.Reference)
                {
                    conflicts.Add(BuildNameConflict(existingColumn, candidate, comparer));
                    return conflicts;
                }

                // Reached only when the references are equal and the columns are not equivalent;
                // the candidate gets a name and reference made unique against the taken sets,
                // which are then updated.
                var name = candidate.Name.ToUniqueString(takenNames);
                var reference = candidate.Reference.ToUniqueString(takenReferences);

                conflicts.Add(BuildReferenceConflict(existingColumn, candidate, name, reference));
                takenNames.Add(name);
                takenReferences.Add(reference);

                return conflicts;
            }
        );
    }

    private static UserDefinedColumnConflictDto BuildNameConflict(UserColumn existingColumn,
        UserDefinedColumnClipboardModel candidateColumn, UserDefinedColumnComparer comparer)
    {
        return new UserDefinedColumnConflictDto
        {
            Conflicted = !comparer.IsEquivalent,
            ExistingDifferences = comparer.ControlValues,
            ExistingId = existingColumn.Id,
            Name = candidateColumn.Name,
            NewDifferences = comparer.ComparisonValues,
            NewId = candidateColumn.Id,
            Reference = candidateColumn.Reference
        };
    }

    /// <summary>
    /// Conflicted is always true for a column with no match, with the same fixed text on both sides
    /// and no ExistingId.
    /// </summary>
    private static UserDefinedColumnConflictDto BuildNewConflict(IUserDefinedColumn candidate)
    {
        return new UserDefinedColumnConflictDto
        {
            Conflicted = true,
            ExistingDifferences = "New: New user defined column",
            Name = candidate.Name,
            NewDifferences = "New: New user defined column",
            NewId = candidate.Id,
            Reference = candidate.Reference
        };
    }

    /// <summary>
    /// Runs its own comparison of the pair and leaves ExistingId unset, unlike BuildNameConflict.
    /// </summary>
    private static UserDefinedColumnConflictDto BuildReferenceConflict(UserColumn existingColumn,
        UserDefinedColumnClipboardModel candidateColumn, string name, string reference)
    {
        var comparer = new UserDefinedColumnComparer();
        comparer.Compare(candidateColumn, existingColumn);
        return new UserDefinedColumnConflictDto
        {
            Conflicted = !comparer.IsEquivalent,
            ExistingDifferences = comparer.ControlValues,
            Name = name,
            NewDifferences = comparer.ComparisonValues,
            NewId = candidateColumn.Id,
            Reference = reference
        };
    }


    /// <summary>
    /// Copied to an array because GetConflicts scans it once for each candidate.
    /// </summary>
    private UserColumn[] GetResourceUserDefinedColumns(Guid projectId)
    {
        return GetUserDefinedColumns(projectId).ResourceUserColumns.ToArray();
    }

    private UserColumn[] GetScheduleUserDefinedColumns(Guid projectId)
    {
        return GetUserDefinedColumns(projectId).ScheduleUserColumns.ToArray();
    }

    private ProjectUserColumns GetUserDefinedColumns(Guid projectId)
    {
        return _projectRepository.GetForRead(projectId).ProjectUserColumns;
    }
}
