/*
 * Describes which items a scheduled calculation covers: an empty Ids set means everything is
 * covered, while a non-empty one restricts it to those Ids plus the grouped child Ids in Children.
 * Merge folds a newly scheduled context into this one so that the wider scope and the non-deferred
 * flag win.
 */
using Newtonsoft.Json;
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Surrogates;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Entities.CalculationAggregate
{
    [ProtoContract(Surrogate = typeof(CalculationContextSurrogate))]
    public class CalculationContext : ICalculationContext
    {
        public CalculationContext()
        {
            Ids = new HashSet<Guid>();
            Children = new Dictionary<Guid, ISet<Guid>>();
        }

        public CalculationContext(bool isDeferred = false)
        {
            Ids = new HashSet<Guid>();
            Children = new Dictionary<Guid, ISet<Guid>>();
            IsDeferred = isDeferred;
        }

        [JsonConstructor]
        public CalculationContext(ISet<Guid> ids, IDictionary<Guid, ISet<Guid>> children, bool isDeferred)
        {
            Ids = ids;
            Children = children;
            IsDeferred = isDeferred;
        }

        public CalculationContext(ICalculationContext sourceCalculationContext)
        {
            // Ids gets a fresh set, but the dictionary copy holds the same child-set objects as
            // the source, so a later UnionWith on an existing key in Merge also changes the
            // source's set.
            Ids = new HashSet<Guid>(sourceCalculationContext.Ids);
            Children = new Dictionary<Guid, ISet<Guid>>(sourceCalculationContext.Children);
            IsDeferred = sourceCalculationContext.IsDeferred;
        }

        public ISet<Guid> Ids { get; private set; }
        public IDictionary<Guid, ISet<Guid>> Children { get; private set; }

        [JsonIgnore]
        public bool IsSelective => Ids.Any();
        public bool IsDeferred { get; private set; }

        public void Merge(ICalculationContext incomingContextBeingScheduled)
        {
            // The result stays deferred only if both contexts are deferred.
            if (!incomingContextBeingScheduled.IsDeferred)
            {
                IsDeferred = false;
            }

            // A full context already covers anything incoming, so nothing is merged into it.
            if (!IsSelective)
            {
                return;
            }

            // An incoming full context widens this one to full by emptying its Ids and Children.
            if (!incomingContextBeingScheduled.IsSelective)
            {
                Clear();
                return;
            }

            // Example: Ids {A} with no children merged with Ids {B} and Children {G: {C}} gives
            // Ids {A, B} and Children {G: {C}}.
            Ids.UnionWith(incomingContextBeingScheduled.Ids);

            foreach (var groupingId in incomingContextBeingScheduled.Children.Keys)
            {
                if (!Children.ContainsKey(groupingId))
                {
                    Children.Add(groupingId, new HashSet<Guid>());
                }

                Children[groupingId].UnionWith(incomingContextBeingScheduled.Children[groupingId]);
            }
        }

        public void Clear()
        {
            Ids.Clear();
            Children.Clear();
        }
    }
}
