using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Calretec.ExpertEstimation.Interfaces;
using DevExpress.Data.Filtering;

namespace Calretec.ExpertEstimation.Client.Infrastructure
{
    /// <summary>
    /// Builds grid filter criteria over items that form a tree through their ParentId: the rows of
    /// a folder and its subfolders, or the rows a pseudo tree view hides under collapsed parents.
    /// Criteria made by this factory replace the ones it made before; other criteria are kept.
    /// </summary>
    public class CriteriaFactory<TItem>
    {
        private static readonly PropertyInfo ParentIdProperty = typeof(TItem).GetProperty("ParentId");

        private CriteriaOperator _lastDescendantsCriteria;
        private CriteriaOperator _lastPseudoTreeCriteria;

        /// <summary>
        /// Rows whose propertyName is the selected item's id or the id of any of its descendants
        /// among allItems. A null selection removes the folder criterion.
        /// </summary>
        public CriteriaOperator GenerateForDescendants(TItem selectedItem, string propertyName, IEnumerable<TItem> allItems, CriteriaOperator existingCriteria)
        {
            var remaining = Without(existingCriteria, _lastDescendantsCriteria);
            _lastDescendantsCriteria = null;

            if (selectedItem is not IIdentifiable selected)
            {
                return remaining;
            }

            var childrenByParent = (allItems ?? Enumerable.Empty<TItem>())
                .OfType<IIdentifiable>()
                .GroupBy(i => GetParentId((TItem)i))
                .ToDictionary(g => g.Key, g => g.Select(i => i.Id).ToArray());

            var ids = new List<Guid>();
            var pending = new Queue<Guid>(new[] { selected.Id });
            var seen = new HashSet<Guid>();
            while (pending.Count > 0)
            {
                var id = pending.Dequeue();
                if (!seen.Add(id))
                {
                    continue;
                }

                ids.Add(id);
                if (childrenByParent.TryGetValue(id, out var children))
                {
                    foreach (var child in children)
                    {
                        pending.Enqueue(child);
                    }
                }
            }

            _lastDescendantsCriteria = InCriteria(propertyName, ids, negate: false);
            return Combine(remaining, _lastDescendantsCriteria);
        }

        /// <summary>
        /// Hides the rows below the collapsed parents: every row whose ParentId is one of the
        /// parent ids the collapsed items filter out (IHaveParentIdsFilteredOut), or a collapsed
        /// item's id.
        /// </summary>
        public CriteriaOperator GenerateForPseudoTreeView(CriteriaOperator existingCriteria, IEnumerable<TItem> collapsedParents)
        {
            var remaining = Without(existingCriteria, _lastPseudoTreeCriteria);
            _lastPseudoTreeCriteria = null;

            var hiddenParentIds = (collapsedParents ?? Enumerable.Empty<TItem>())
                .SelectMany(p => (p is IHaveParentIdsFilteredOut filtered ? filtered.ParentIdsFiltered : Enumerable.Empty<Guid>())
                    .Concat(p is IIdentifiable identifiable ? new[] { identifiable.Id } : Enumerable.Empty<Guid>()))
                .Distinct()
                .ToArray();

            if (hiddenParentIds.Length == 0)
            {
                return remaining;
            }

            _lastPseudoTreeCriteria = InCriteria("ParentId", hiddenParentIds, negate: true);
            return Combine(remaining, _lastPseudoTreeCriteria);
        }

        private static Guid GetParentId(TItem item)
        {
            if (item is IHaveAParent withParent)
            {
                return withParent.ParentId;
            }

            var value = ParentIdProperty?.GetValue(item);
            return value is Guid id ? id : Guid.Empty;
        }

        private static CriteriaOperator InCriteria(string propertyName, IReadOnlyCollection<Guid> ids, bool negate)
        {
            var placeholders = string.Join(", ", ids.Select(_ => "?"));
            var text = $"{(negate ? "Not " : string.Empty)}[{propertyName}] In ({placeholders})";
            return CriteriaOperator.Parse(text, ids.Cast<object>().ToArray());
        }

        private static CriteriaOperator Combine(CriteriaOperator left, CriteriaOperator right)
        {
            if (left is null)
            {
                return right;
            }

            return new GroupOperator(GroupOperatorType.And, left, right);
        }

        /// <summary>
        /// The criteria without a part this factory made earlier.
        /// </summary>
        private static CriteriaOperator Without(CriteriaOperator criteria, CriteriaOperator part)
        {
            if (criteria is null || part is null)
            {
                return criteria;
            }

            if (ReferenceEquals(criteria, part))
            {
                return null;
            }

            if (criteria is GroupOperator group && group.OperatorType == GroupOperatorType.And)
            {
                var operands = group.Operands.Where(o => o != null && !ReferenceEquals(o, part)).Select(o => Without(o, part)).Where(o => o != null).ToArray();
                return operands.Length switch
                {
                    0 => null,
                    1 => operands[0],
                    _ => new GroupOperator(GroupOperatorType.And, operands)
                };
            }

            return criteria;
        }
    }
}
