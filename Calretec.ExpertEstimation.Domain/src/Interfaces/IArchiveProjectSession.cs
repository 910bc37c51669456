/*
 * Disposable session over archive projects. It supports an existence check, a full load, a
 * metadata load of every project, add, update by object or by raw bytes, and delete; updates and
 * delete return a bool.
 */
using System;
using Calretec.ExpertEstimation.Domain.Entities.ArchiveProjects;

namespace Calretec.ExpertEstimation.Domain.Interfaces
{
    public interface IArchiveProjectSession : IDisposable
    {
        bool Exists(Guid id);
        ArchiveProject Load(Guid id);
        ArchiveProject[] LoadAllMetadata();
        void Add(ArchiveProject project);
        bool Update(ArchiveProject project);
        bool Update(Guid id, byte[] data);
        bool Delete(Guid id);
    }
}
