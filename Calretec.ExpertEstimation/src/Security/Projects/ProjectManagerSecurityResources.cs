/*
 * Defines eight project-level privileges covering project passwords, project properties, locking,
 * access validation and workflow viewing. No class holds state. Each one's identity is its id and
 * name constants, fed into the PrivilegeMetaData attribute above the class so that they are
 * attached to the type as metadata.
 */
using Calretec.ExpertEstimation.Attributes;

namespace Calretec.ExpertEstimation.Security.Projects
{
	/// <summary>
	/// Attribute arguments must be compile-time constants, which is why _Id and _Name are const
	/// fields rather than static readonly ones. The unqualified names resolve to this class's own
	/// constants.
	/// </summary>
	[PrivilegeMetaData(_Id ,_Name )]
	public class AssignProjectPasswordPrivilege : ProjectPrivilege
	{
		public AssignProjectPasswordPrivilege() : base()
		{
		}

		/// <summary>
		/// Internal, so code outside this assembly cannot reference the constant by name.
		/// </summary>
		internal const string _Id = "{743693E2-D22A-49DF-88E0-06B42FB407CC}";
		internal const string _Name = "Assign Project Password";
	}
}

namespace Calretec.ExpertEstimation.Security.Projects
{
	[PrivilegeMetaData(_Id ,_Name )]
	public class ChangeProjectPasswordPrivilege : ProjectPrivilege
	{
		public ChangeProjectPasswordPrivilege() : base()
		{
		}

		internal const string _Id = "{14D3011D-71A6-4B66-8CEE-6FE306755410}";
		internal const string _Name = "Change Project Password";
	}
}

namespace Calretec.ExpertEstimation.Security.Projects
{
	[PrivilegeMetaData(_Id ,_Name )]
	public class EditProjectPropertiesPrivilege : ProjectPrivilege
	{
		public EditProjectPropertiesPrivilege() : base()
		{
		}

		internal const string _Id = "{0FF14900-B5F8-4DDD-BAB1-0F888614A63C}";
		internal const string _Name = "Edit Project Properties";
	}
}

namespace Calretec.ExpertEstimation.Security.Projects
{
	[PrivilegeMetaData(_Id ,_Name )]
	public class LockProjectPrivilege : ProjectPrivilege
	{
		public LockProjectPrivilege() : base()
		{
		}

		internal const string _Id = "{2C780CD5-9C8F-4EA7-AB69-9FD872EF9338}";
		/// <summary>
		/// One display name covers both locking and unlocking, and no separate unlock privilege is
		/// declared in this file.
		/// </summary>
		internal const string _Name = "Lock/Unlock Project";
	}
}

namespace Calretec.ExpertEstimation.Security.Projects
{
	[PrivilegeMetaData(_Id ,_Name )]
	public class RemoveProjectPasswordPrivilege : ProjectPrivilege
	{
		public RemoveProjectPasswordPrivilege() : base()
		{
		}

		internal const string _Id = "{95026B30-A9FC-4A01-B69D-494E50826980}";
		internal const string _Name = "Remove Project Password";
	}
}

namespace Calretec.ExpertEstimation.Security.Projects
{
	[PrivilegeMetaData(_Id ,_Name )]
	public class ValidateAccessPrivilege : ProjectPrivilege
	{
		public ValidateAccessPrivilege() : base()
		{
		}

		/// <summary>
		/// The display name adds "Project", which the class name lacks, so matching by name text
		/// has to use this string rather than the type name.
		/// </summary>
		internal const string _Id = "{DB389D21-B2EA-467B-AC11-3E91BD936CAB}";
		internal const string _Name = "Validate Project Access";
	}
}

namespace Calretec.ExpertEstimation.Security.Projects
{
	[PrivilegeMetaData(_Id ,_Name )]
	public class ViewProjectPropertiesPrivilege : ProjectPrivilege
	{
		public ViewProjectPropertiesPrivilege() : base()
		{
		}

		internal const string _Id = "{9CD092A6-498A-4FCA-96AE-C1C78B6E4D85}";
		internal const string _Name = "View Project Properties";
	}
}

namespace Calretec.ExpertEstimation.Security.Projects
{
	[PrivilegeMetaData(_Id ,_Name )]
	public class ViewWorkflowPrivilege : ProjectPrivilege
	{
		public ViewWorkflowPrivilege() : base()
		{
		}

		internal const string _Id = "{6B24B78E-D9F6-4DE2-A0D4-FF1683D3D460}";
		internal const string _Name = "View Workflow";
	}
}
