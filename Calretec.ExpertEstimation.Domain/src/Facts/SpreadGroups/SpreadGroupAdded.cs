/*
 * Project fact for a spread group that was added. It carries the added group object, which is kept
 * by reference.
 */
using Calretec.ExpertEstimation.Domain.Entities.SpreadGroupsAggregate;
using System;

namespace Calretec.ExpertEstimation.Domain.Facts.SpreadGroups
{
    public class SpreadGroupAdded : ProjectRelatedFact
    {
        public SpreadGroupAdded(Guid projectId, ISpreadGroup spreadGroup) : base(projectId)
        {
            SpreadGroup = spreadGroup;
        }

        public ISpreadGroup SpreadGroup { get; set; }
    }
}
