/*
 * Named penalty rate classification with a description and a decimal factor; each setter takes the
 * project id first.
 */
using System;

namespace Calretec.ExpertEstimation.Interfaces
{
    public interface IPenaltyRateClassification : IEntity, IGetPersisted
    {
        string Name { get; }
        string Description { get; }
        decimal Factor { get; }
        void SetName(Guid projectId, string name);
        void SetDescription(Guid projectId, string description);
        void SetFactor(Guid projectId, decimal factor);
    }
}
