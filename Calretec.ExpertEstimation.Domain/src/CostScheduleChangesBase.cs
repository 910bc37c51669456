using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Dtos;

namespace Calretec.ExpertEstimation.Domain;

/// <summary>
///     Represents a change is a Cost Schedule Items
/// </summary>
/// <typeparam name="TCostScheduleItem">The type of Cost Schedule Item</typeparam>
public abstract class CostScheduleChangesBase<TCostScheduleItem>
    where TCostScheduleItem : ICostScheduleItem
{
    private readonly List<ResponseMessage> _warnings = new();

    /// <summary>
    ///     Warnings that have been raised from the current operation
    /// </summary>
    public IReadOnlyCollection<ResponseMessage> Warnings => _warnings;

    /// <summary>
    ///     The items that have been inserted
    /// </summary>
    public readonly List<TCostScheduleItem> Inserted = new();

    public readonly List<TCostScheduleItem> Removed = new();

    public readonly List<TCostScheduleItem> Updated = new();

    /// <summary>
    ///     The number where renumbering starts.
    /// </summary>
    public int? RenumberedFrom { get; set; }

    /// <summary>
    ///     Adds a warning to the list of warnings
    /// </summary>
    /// <param name="id">The ID of the item that the warning concerns</param>
    /// <param name="warning">The message</param>
    public void AddWarning(Guid id, string warning)
    {
        _warnings.Add(new ResponseMessage(id, warning));
    }

    /// <summary>
    ///     Merges another instance of this class into this instance.
    /// </summary>
    /// <param name="source">The instance to merge into this instance.</param>
    public void Merge(CostScheduleChangesBase<TCostScheduleItem> source)
    {
        // Except removes items already present here, so merging the same source twice adds nothing
        // new; it also drops duplicates within the source itself.
        Inserted.AddRange(source.Inserted.Except(Inserted));
        Removed.AddRange(source.Removed.Except(Removed));
        Updated.AddRange(source.Updated.Except(Updated));
        _warnings.AddRange(source.Warnings.Except(Warnings));
        // The merged result keeps the lowest renumbering start, so renumbering from that point
        // covers both sets of changes.
        RenumberedFrom = NormalizeRenumberedFrom(source.RenumberedFrom);
    }

    /// <summary>
    /// Null means no renumbering. For example, 5 merged with 3 gives 3, null merged with 7 gives 7,
    /// and 5 merged with null stays 5.
    /// </summary>
    private int? NormalizeRenumberedFrom(int? source)
    {
        if (!source.HasValue)
        {
            return RenumberedFrom;
        }

        if (RenumberedFrom.HasValue)
        {
            var minRenumbered = Math.Min(RenumberedFrom.Value, source.Value);

            return minRenumbered;
        }

        return source;
    }
}
