/*
 * Project fact for a spread group that was renamed. It keeps the group and its previous name.
 */
using Calretec.ExpertEstimation.Domain.Entities.SpreadGroupsAggregate;
using System;

namespace Calretec.ExpertEstimation.Domain.Facts.SpreadGroups
{
    public class SpreadGroupRenamed : ProjectRelatedFact
    {
        public SpreadGroupRenamed(Guid projectId, ISpreadGroup spreadGroup, string fromName) : base(projectId)
        {
            SpreadGroup = spreadGroup;
            FromName = fromName;
        }

        public ISpreadGroup SpreadGroup { get; set; }
        /// <summary>
        /// This is the old name. Only the group object is passed in alongside it.
        /// </summary>
        public string FromName { get; set; }
    }
}
