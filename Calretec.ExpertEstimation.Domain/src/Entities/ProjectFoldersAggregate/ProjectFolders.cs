/*
 * Stores the whole project folder tree as one aggregate with a fixed id. Folders are keyed by
 * their own id and point to a parent, with ProjectFolder.RootFolderId as the top level. Adding,
 * renaming and moving check that the parent exists and that names stay unique among siblings, and
 * moves also reject cycles; each then raises a fact. Deleting removes a folder together with all
 * its descendants.
 */
using Newtonsoft.Json;
using ProtoBuf;
using Calretec.ExpertEstimation.Domain.Facts.Project;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Surrogates;
using Calretec.ExpertEstimation.Exceptions;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Utils;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;

namespace Calretec.ExpertEstimation.Domain.Entities.ProjectFoldersAggregate
{
	[ProtoContract(Surrogate = typeof(ProjectFoldersSurrogate))]
	public class ProjectFolders
		: Aggregate, ISystemAggregate, IProjectFolders
	{
		internal static readonly Guid KnownId = new Guid("B936B7FD-849E-4194-B877-33881004E56B");

		private readonly ConcurrentDictionary<Guid, ProjectFolder> _folders;

		public ProjectFolders()
		{
			Id = KnownId;
			_folders = new ConcurrentDictionary<Guid, ProjectFolder>();
			SchemaVersion = 1;
		}

		/// <summary>
		/// Runs this() for the fixed id and an empty map, then replaces the map when a folder list
		/// is given; a null list leaves the tree empty.
		/// </summary>
		[JsonConstructor]
		public ProjectFolders(
			List<ProjectFolder> folders,
			int schemaVersion = 1)
			: this()
		{
			if (folders != null)
			{
				_folders = folders.ToConcurrentDictionary(
					item => item.Id,
					item => item);
			}
			SchemaVersion = schemaVersion;
		}

		public int SchemaVersion { get; set; }

		/// <summary>
		/// Builds a new list on each call, so changes to that list do not reach the map.
		/// </summary>
		public List<ProjectFolder> Folders => _folders.Values.ToList();

		/// <summary>
		/// Read-only view of the live map, kept out of JSON because Folders already carries the
		/// same folders.
		/// </summary>
		[JsonIgnore]
		public IReadOnlyDictionary<Guid, ProjectFolder> FoldersById => _folders;

		public bool TryGetValue(Guid id, out ProjectFolder value)
			=> _folders.TryGetValue(id, out value);

		public IProjectFolder AddFolder(Guid id, string name, Guid parentFolderId)
		{
			if (parentFolderId != ProjectFolder.RootFolderId && !_folders.ContainsKey(parentFolderId))
			{
				throw new ExpertEstimationException("Parent project folder could not be found.");
			}

			// Sibling names are compared with ==, so names that differ only in case count as
			// distinct.
			if (_folders.Values.Any(f => f.ParentId == parentFolderId && f.Name == name))
			{
				throw new ExpertEstimationException(
					"Project folder with name {0} already exists on this level".FormatWith(
						name));
			}

			var folder = new ProjectFolder(id, name, parentFolderId);
			_folders.TryAdd(folder.Id, folder);

			DomainFacts.Raise(new ProjectFolderCreated(folder));
			return folder;
		}

		public IProjectFolder AddFolder(string name, Guid parentFolderId)
		{
			return AddFolder(Guid.NewGuid(), name, parentFolderId);
		}

		public IProjectFolder[] GetExistingFolders()
		{
			return FoldersById.Values.ToArray();
		}

		public void UpdateFolder(Guid id, string name)
		{
			if (name.IsNullOrWhiteSpace())
			{
				throw new ExpertEstimationException("Project folder cannot be assigned to <empty> or white space");
			}

			if (!_folders.TryGetValue(id, out var folder))
			{
				throw new ExpertEstimationException("Could not locate the project folder to update.");
			}

			// The folder itself is excluded, so renaming it to its current name passes and still
			// raises a fact.
			if (_folders.Values.Where(f => !ReferenceEquals(f, folder) && f.ParentId == folder.ParentId)
				.Any(f => f.Name == name))
			{
				throw new ExpertEstimationException("Cannot set the folder name as another folder on this level already has this name assigned.");
			}

			folder.Name = name;
			DomainFacts.Raise(new ProjectFolderUpdated(folder));
		}

		public void UpdateFolderParent(Guid id, Guid newParentId)
		{
			if (!_folders.TryGetValue(id, out var folder))
			{
				throw new ExpertEstimationException("Could not locate the project folder to update.");
			}

			if (newParentId != ProjectFolder.RootFolderId &&
				!_folders.ContainsKey(newParentId))
			{
				throw new ExpertEstimationException("Parent project folder could not be found.");
			}

			// Rejects moving a folder under one of its own descendants, which would create a
			// cycle; a root destination skips this check.
			if (newParentId != ProjectFolder.RootFolderId &&
			    new Finder<IProjectFolder>().GetDescendantsIds(id, _folders.Values).ToHashSet().Contains(newParentId))
			{
				throw new ExpertEstimationException("Cannot move a folder into one of its own subfolders.");
			}

			var folders = _folders.Values;

			// Compares by Id, so the folder's own entry is not a clash when it stays under the
			// same parent.
			if (folders.Any(
				f => f.Id != id && f.ParentId == newParentId && f.Name == folder.Name))
			{
				throw new ExpertEstimationException(
					"A folder with the name '{0}' already exists at the destination.".FormatWith(folder.Name));
			}

			folder.ParentId = newParentId;
			DomainFacts.Raise(new ProjectFolderUpdated(folder));
		}

		public void DeleteFolder(Guid folderId)
		{
			if (!_folders.TryGetValue(folderId, out var folder))
			{
				throw new ExpertEstimationException("The project folder selected doesn't exist.");
			}

			// Collects the folder and all its descendants and removes them together. The fact gets
			// the whole set and the deleted folder's former parent id.
			var foldersToDelete = new Finder<IProjectFolder>().GetDescendants(folderId, _folders.Values).ToHashSet();
			foldersToDelete.Add(folder);
			foreach (var projectFolder in foldersToDelete)
			{
				_folders.TryRemove(projectFolder.Id, out _);
			}

			DomainFacts.Raise(new ProjectFolderDeleted(foldersToDelete, folder.ParentId));
		}

		public bool FolderExists(Guid folderId, string folderName, Guid parentId)
		{
			// Gives three outcomes: true when the id exists with the same name and parent,
			// InvalidOperationException when it exists with a different name or parent, and false
			// when the id is absent.
			if (_folders.TryGetValue(folderId, out var folder))
			{
				if (folder.Name == folderName && folder.ParentId == parentId)
				{
					return true;
				}
				
				throw new InvalidOperationException($"Project Folder {folderId} already exists with a different name or parent Id. Folder Name: '{folder.Name}' New Name: '{folderName}' Parent Id: '{folder.ParentId}' New Parent Id: '{parentId}'");
			}

			return false;
		}
	}
}
