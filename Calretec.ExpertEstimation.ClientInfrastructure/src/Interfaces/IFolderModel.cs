using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Interfaces
{
	/// <summary>
	/// Indicates a folder that can be included in pickers and grouping mechanisms and provides visibility on the folder path.
	/// </summary>
	public interface IFolderModel
	{
		/// <summary>
		/// Full path of the folder, used for grouping, alongside its own name.
		/// </summary>
		string FolderPath { get; }
		string Name { get; }
		Guid Id { get; }
	}
}
