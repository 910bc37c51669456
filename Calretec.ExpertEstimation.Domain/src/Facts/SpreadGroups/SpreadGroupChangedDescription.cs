/*
 * Project fact for a spread group whose description changed. It holds the group itself, not the
 * old description text.
 */
using Calretec.ExpertEstimation.Domain.Entities.SpreadGroupsAggregate;
using System;

namespace Calretec.ExpertEstimation.Domain.Facts.SpreadGroups
{
    public class SpreadGroupChangedDescription : ProjectRelatedFact
    {
        public SpreadGroupChangedDescription(Guid projectId, ISpreadGroup spreadGroup) : base(projectId)
        {
            SpreadGroup = spreadGroup;
        }

        public ISpreadGroup SpreadGroup { get; set; }
    }
}
