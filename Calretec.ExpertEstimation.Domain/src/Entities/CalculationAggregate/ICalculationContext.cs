/*
 * Persisted set of ids plus a map from an id to its child ids, with flags that mark the context as
 * selective or deferred.
 */
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Interfaces;
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Domain.Entities.CalculationAggregate
{
    public interface ICalculationContext : IGetPersisted {
        ISet<Guid> Ids { get; }
        IDictionary<Guid, ISet<Guid>> Children { get; }
        bool IsSelective { get; }
        bool IsDeferred { get; }

        /// <summary>
        /// Takes another context as input so it can be combined into this one.
        /// </summary>
        void Merge(ICalculationContext incomingContextBeingScheduled);
        void Clear();
    }
}
