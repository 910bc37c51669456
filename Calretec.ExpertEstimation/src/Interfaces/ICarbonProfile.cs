/*
 * Editable carbon profile in which each setter takes the project id first, and FactorValues maps a
 * Guid to a factor value, read-only.
 */
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Interfaces
{
    public interface ICarbonProfile : ICarbonProfileBase, IGetPersisted, IShard
    {
        void SetDescription(Guid projectId, string description);
        void SetName(Guid projectId, string name);
        void SetCategory(Guid projectId, string category);
        void SetNotes(Guid projectId, string notes);
        void SetUnit(Guid projectId, string unit);

        IReadOnlyDictionary<Guid, ICarbonProfileFactorValue> FactorValues { get; }
        /// <summary>
        /// Takes the whole collection of factor values in one call for the given project.
        /// </summary>
        void SyncFactorValues(Guid projectId, IReadOnlyCollection<ICarbonProfileFactorValue> factors);
    }
}
