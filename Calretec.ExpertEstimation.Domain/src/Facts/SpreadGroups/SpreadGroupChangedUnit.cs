/*
 * Project fact for a spread group whose unit changed. It holds the group itself, not the previous
 * unit.
 */
using Calretec.ExpertEstimation.Domain.Entities.SpreadGroupsAggregate;
using System;

namespace Calretec.ExpertEstimation.Domain.Facts.SpreadGroups
{
    public class SpreadGroupChangedUnit : ProjectRelatedFact
    {
        public SpreadGroupChangedUnit(Guid projectId, ISpreadGroup spreadGroup) : base(projectId)
        {
            SpreadGroup = spreadGroup;
        }

        public ISpreadGroup SpreadGroup { get; set; }
    }
}
