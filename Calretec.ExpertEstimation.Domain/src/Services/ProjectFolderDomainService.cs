/*
 * Translates between project folder ids and backslash-separated paths. GetFolderPath builds a
 * folder's path from its ancestry through the path extractor. GetFolderIdOrCreate loads the
 * folders aggregate for writing and walks the path segments from the root, matching children by
 * name without regard to case. It creates whatever tail of the path is missing. The root folder
 * corresponds to an empty path in both directions.
 */
using Calretec.ExpertEstimation.Domain.Entities.ProjectFoldersAggregate;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Exceptions;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Utils;
using System;
using System.Linq;

namespace Calretec.ExpertEstimation.Domain.Services
{
    public sealed class ProjectFolderDomainService : DomainServiceThatWritesAggregates, IProjectFolderDomainService
    {
        private readonly IProjectFoldersRepository _projectFoldersRepository;
        private readonly IPathExtractor<IProjectFolder> _pathExtractor;

        public ProjectFolderDomainService(IUnitOfWork unitOfWork, IProjectFoldersRepository projectFoldersRepository, IPathExtractor<IProjectFolder> pathExtractor)
            : base(unitOfWork)
        {
            _projectFoldersRepository = projectFoldersRepository;
            _pathExtractor = pathExtractor;
        }

        public string GetFolderPath(Guid folderId)
        {
            if (folderId == ProjectFolder.RootFolderId)
            {
                return string.Empty;
            }

            Entities.ProjectFoldersAggregate.ProjectFolders projectFolders = _projectFoldersRepository.GetForRead();
            if (!projectFolders.TryGetValue(folderId, out Entities.ProjectFoldersAggregate.ProjectFolder folder))
            {
                throw new ExpertEstimationException("Could not located the project folder.");
            }

            // The path is joined with a backslash, the same separator FolderIdOrCreate splits on.
            // So a returned path resolves back to the same folder when no folder name contains a
            // backslash.
            return _pathExtractor.GetItemFullPath(folder,
                projectFolders.Folders.ToDictionaryWithCapacity(item => item.Id, item => (IProjectFolder)item),
                f => f.Name, @"\");
        }

        public Guid GetFolderIdOrCreate(string folderPath)
        {
            if (folderPath.IsNullOrWhiteSpace())
            {
                return ProjectFolder.RootFolderId;
            }

            // Unlike GetFolderPath, this loads the aggregate through the write path with this
            // service's unit of work, since folders may be added.
            Entities.ProjectFoldersAggregate.ProjectFolders folderAggregate = _projectFoldersRepository.GetForWrite(UnitOfWork);

            return FolderIdOrCreate(folderPath, folderAggregate);
        }

        /// <summary>
        /// Example: with folders A and A\B existing, "a\B\C\D" matches A and B ignoring case, then
        /// creates C under B and D under C and returns D's id. An empty segment, from two
        /// backslashes in a row, is looked up and created like any other name.
        /// </summary>
        public static Guid FolderIdOrCreate(string folderPath, IProjectFolders folderAggregate)
        {
            if (folderPath.IsNullOrWhiteSpace())
            {
                return ProjectFolder.RootFolderId;
            }

            var folderNames = folderPath.Split('\\');
            var currentParentFolderId = ProjectFolder.RootFolderId;
            // The folder list is read once. After the first missing segment no more lookups are
            // needed, because every later folder is new and so has no children yet.
            var existingFolders = folderAggregate.GetExistingFolders();
            for (var index = 0; index < folderNames.Length; index++)
            {
                var folderName = folderNames[index];

                var child = FindChild(currentParentFolderId, folderName, existingFolders);

                if (child == null)
                {
                    return GenerateFolders(currentParentFolderId, folderAggregate, folderNames.Skip(index).ToArray());
                }

                currentParentFolderId = child.Id;
            }

            return currentParentFolderId;
        }

        private static IProjectFolder FindChild(Guid parentFolderId, string name, IProjectFolder[] folders)
        {
            return folders.FirstOrDefault(folder =>
                folder.ParentId == parentFolderId && string.Equals(folder.Name, name, StringComparison.InvariantCultureIgnoreCase));
        }

        /// <summary>
        /// Creates each name as a child of the previous one, starting under parentFolderId, and
        /// returns the id of the deepest new folder.
        /// </summary>
        private static Guid GenerateFolders(Guid parentFolderId, IProjectFolders folderAggregate, string[] folderToCreate)
        {
            for (var i = 0; i < folderToCreate.Length; i++)
            {
                parentFolderId = folderAggregate.AddFolder(folderToCreate[i], parentFolderId).Id;
            }

            return parentFolderId;
        }
    }
}
