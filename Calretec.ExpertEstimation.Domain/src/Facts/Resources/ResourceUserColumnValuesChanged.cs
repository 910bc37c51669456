/*
 * Carries a resource and the previous values of several of its user columns, the multi-column
 * counterpart of ResourceUserColumnValueChanged.
 */
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Facts.Resources
{
    public class ResourceUserColumnValuesChanged : ProjectRelatedFact
    {
        public ResourceUserColumnValuesChanged
        (
            Guid projectId,
            IResource resource,
            Dictionary<Guid, string> oldValues
        ) : base(projectId)
        {
            Resource = resource;
            OldValues = oldValues;
        }

        public IResource Resource { get; set; }
        /// <summary>
        /// Maps each user column id to the value it held before the change; it covers just the
        /// columns the caller put in the dictionary.
        /// </summary>
        public Dictionary<Guid, string> OldValues { get; set; }
    }
}
