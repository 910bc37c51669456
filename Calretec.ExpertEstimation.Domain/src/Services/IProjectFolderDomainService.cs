/*
 * Declares mapping between folder Guids and folder path strings in both directions.
 */
using System;

namespace Calretec.ExpertEstimation.Domain.Services
{
    public interface IProjectFolderDomainService
    {
        string GetFolderPath(Guid folderId);

        Guid GetFolderIdOrCreate(string folderPath);
    }
}
