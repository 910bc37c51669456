/*
 * Abstract base for a one-to-one aggregate tied to a single project that must also expose its
 * project messages; the constructor only hands the project id on to the base class.
 */
using Calretec.ExpertEstimation.ProjectMessageTypes;
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Domain.Entities
{
    /// <summary>
    /// Creates a one-to-one relationship between aggregates. 
    /// </summary>
    public abstract class MetadataAggregateWithinAProject : OneToOneAggregateOfAProject
    {
        public abstract IEnumerable<ProjectMessage> ProjectMessages { get;  }

		protected MetadataAggregateWithinAProject(Guid projectId) : base(projectId)
        {
        }
    }
}
