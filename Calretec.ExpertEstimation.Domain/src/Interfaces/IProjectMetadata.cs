/*
 * Describes a project's metadata as a persisted, named entity: its folder id and nullable
 * last-access date can be read, and its folder, name and access date change only through the
 * setters.
 */
using System;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Interfaces
{
    public interface IProjectMetadata : IEntity, IIdentifiable, IGetPersisted, IHaveIdAndName, IHaveAName
    {
        Guid FolderId { get; }
        DateTime? DateLastAccessed { get; }
        void SetDateLastAccessed(DateTime date);
        void SetName(string name);
        void SetFolderId(Guid folderId);
    }
}
