using ProtoBuf;
using System;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.ProjectManagement
{
	/// <summary>
	/// Contains the information used to represent a project folder within the Project 
	/// Management client.  In additional to the id, name and parent id, it contains flags 
	/// used to determine if it's the root folder, as well as if it represents the special
	/// folder used to show all projects.
	/// </summary>
	[ProtoContract, DataContract]
	public class ProjectFolderDto
	{
		[DataMember, ProtoMember(1)] public Guid Id { get; set; }
		[DataMember, ProtoMember(2)] public string Name { get; set; }
		/// <summary>
		/// Guid is a value type, so a folder without a parent gets Guid.Empty here; IsRoot marks
		/// the root.
		/// </summary>
		[DataMember, ProtoMember(3)] public Guid ParentId { get; set; }
		[DataMember, ProtoMember(4)] public bool IsRoot { get; set; }
		/// <summary>
		/// Marks the special folder showing all projects rather than a real folder.
		/// </summary>
		[DataMember, ProtoMember(5)] public bool IsShowAllProjects { get; set; }
	}
}
