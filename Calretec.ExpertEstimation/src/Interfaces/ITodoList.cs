/*
 * An aggregate to-do list that exposes a lock id and its items.
 */
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Interfaces
{
    public interface ITodoList : IAggregate, IGetPersisted
    {
        System.Guid LockId { get; }
        IEnumerable<ITodoListItem> Items { get; }
    }
}
