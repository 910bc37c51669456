using System.Collections.Generic;
using System.Linq;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Models.Resources;

/// <summary>
/// Tree walks over the client's resource category folders.
/// </summary>
public static class FolderModelExtensions
{
	/// <summary>
	/// All folders below the given folder, at any depth; the folder itself is not included.
	/// </summary>
	public static IEnumerable<FolderModel> GetChildFolders(this IEnumerable<FolderModel> folders, FolderModel folder)
	{
		var foldersByParentId = folders.ToLookup(f => f.ParentId);
		var pending = new Stack<FolderModel>(foldersByParentId[folder.Id]);
		while (pending.Count > 0)
		{
			var child = pending.Pop();
			yield return child;
			foreach (var grandChild in foldersByParentId[child.Id])
			{
				pending.Push(grandChild);
			}
		}
	}
}
