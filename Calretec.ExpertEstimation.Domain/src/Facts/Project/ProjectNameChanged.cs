/*
 * Reports a project rename, holding the id and the new name; the class is sealed, so it cannot be
 * subclassed.
 */
using System;

namespace Calretec.ExpertEstimation.Domain.Facts.Project
{
    public sealed class ProjectNameChanged : IFact
    {
        public ProjectNameChanged(Guid id, string newName)
        {
            Id = id;
            NewName = newName;
        }

        public Guid Id { get; }
        public string NewName { get; }
    }
}
