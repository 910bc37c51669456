/*
 * Declares a descendant search that writes the items found under parentId into the caller's
 * itemsFound list instead of returning a new list.
 */
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Domain.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Services
{
    public interface IChildScheduleItemFinder<T>
        where T : ICostScheduleItem
    {
        void FindAllDescendants(IEnumerable<T> scheduleItems, Guid parentId, List<T> itemsFound);
    }
}
