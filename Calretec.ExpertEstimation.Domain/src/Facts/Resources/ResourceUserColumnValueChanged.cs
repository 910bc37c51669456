/*
 * Carries a resource, one user column id and that column's value before the change, so a single
 * cell edit can be compared with or reverted to its prior value.
 */
using System;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Facts.Resources
{
    public class ResourceUserColumnValueChanged : ProjectRelatedFact
    {
        public ResourceUserColumnValueChanged(Guid projectId, IResource resource,
            Guid userColumnId, string previousUserColumnValue) 
            : base(projectId)
        {
            Resource = resource;
            // The userColumnId parameter is exposed as ColumnId, and previousUserColumnValue as
            // PreviousValue.
            ColumnId = userColumnId;
            PreviousValue = previousUserColumnValue;
        }

        public IResource Resource { get; set; }
        public Guid ColumnId { get; set; }
        public string PreviousValue { get; set; }
    }
}
