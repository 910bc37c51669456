/*
 * Describes a change to the project's user columns as old and new sequences kept side by side;
 * both are stored by reference, so a listener can compare the two states to find what changed.
 */
using Calretec.ExpertEstimation.Interfaces;
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Domain.Facts.Project
{
    public class ProjectUserColumnsChanged : ProjectRelatedFact
    {
        public ProjectUserColumnsChanged(Guid projectId, IEnumerable<IUserColumn> oldColumns, IEnumerable<IUserColumn> newColumns) : base(projectId)
        {
            OldUserColumns = oldColumns;
            NewUserColumns = newColumns;
        }

        public IEnumerable<IUserColumn> OldUserColumns { get; private set; }
        public IEnumerable<IUserColumn> NewUserColumns { get; private set; }

    }
}
