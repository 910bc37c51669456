/*
 * Read-only access summary for a project, stored as an entity: its name, whether read-only access
 * is allowed, whether a password is set, and whether it is archived. All values are set once at
 * construction, either passed directly or copied from a Project, in which case the entity id
 * equals the project id.
 */
using System;
using Calretec.ExpertEstimation.Domain.Entities;
using Calretec.ExpertEstimation.Domain.Entities.ProjectAggregate;
using Calretec.ExpertEstimation.Domain.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Metadata
{
   public class ProjectAccessMetadata : Entity, IProjectAccessMetadata
   {
      public string Name { get; }
      public bool AllowReadOnlyAccess { get; }
      public bool HasPassword { get; }
      public bool IsArchived { get; }

      public ProjectAccessMetadata(Guid id, string name, bool allowReadOnlyAccess, bool hasPassword, bool isArchived)
         : base(id)
      {
         Name = name;
         AllowReadOnlyAccess = allowReadOnlyAccess;
         HasPassword = hasPassword;
         IsArchived = isArchived;
      }

      public ProjectAccessMetadata(Project project)
         : this(
            id: project.Id,
            name: project.Name,
            allowReadOnlyAccess: project.AllowReadOnlyAccess,
            hasPassword: project.HasPassword,
            isArchived: project.IsArchived)
      {
      }
   }
}
