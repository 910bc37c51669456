/*
 * Gathers all descendants of a parent from a flat item list by matching ParentId recursively. Each
 * child is added after its own descendants, so P→C→G yields G and then C.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Services
{
    public class ChildScheduleItemFinder<T> : IChildScheduleItemFinder<T> where T : ICostScheduleItem
    {
        public void FindAllDescendants(IEnumerable<T> scheduleItems, Guid parentId, List<T> itemsFound)
        {
            foreach (var i in scheduleItems.Where(i => i.ParentId == parentId).ToArray())
            {
                FindAllDescendants(scheduleItems, i.Id, itemsFound);
                itemsFound.Add(i);
            }
        }
    }
}
