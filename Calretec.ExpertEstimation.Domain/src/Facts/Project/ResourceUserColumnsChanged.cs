/*
 * Works like the project user columns fact, but for resource user columns: it keeps the old and
 * new column sequences as given, so a listener can compare the two states of the resource columns.
 */
using Calretec.ExpertEstimation.Interfaces;
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Domain.Facts.Project
{
    public class ResourceUserColumnsChanged : ProjectRelatedFact
    {
        public ResourceUserColumnsChanged(Guid projectId, IEnumerable<IUserColumn> oldColumns, IEnumerable<IUserColumn> newColumns) : base(projectId)
        {
            OldUserColumns = oldColumns;
            NewUserColumns = newColumns;
        }

        public IEnumerable<IUserColumn> OldUserColumns { get; private set; }
        public IEnumerable<IUserColumn> NewUserColumns { get; private set; }

    }
}
