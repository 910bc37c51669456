/*
 * Declares eleven project-level privileges for the resources grid inside quotation comparison
 * details. They cover adding, cloning, auto-creating and removing items, copying, editing,
 * reordering by move or drag-and-drop, matching quantity and viewing. Each class carries only a
 * parameterless constructor and two internal constants. The PrivilegeMetaData attribute receives
 * those constants, so the id and name are attached to the type as metadata.
 */
using Calretec.ExpertEstimation.Attributes;

namespace Calretec.ExpertEstimation.Security.QuotationComparisons.QuotationComparisonDetails.QuotationComparisonResources
{
	/// <summary>
	/// The unqualified _Id and _Name in the attribute bind to this class's own constants. Each
	/// class therefore gets its own pair, even though every class in the file uses the same field
	/// names.
	/// </summary>
	[PrivilegeMetaData(_Id ,_Name )]
	public class AddItemPrivilege : ProjectPrivilege
	{
		public AddItemPrivilege()
		{
		}

		/// <summary>
		/// Ids are written as braced GUID strings. Changing this string changes the id that the
		/// attribute carries for this type.
		/// </summary>
		internal const string _Id = "{7C0C28A9-EB92-46AB-8353-79FDD7A0A490}";
		internal const string _Name = "Add Item";
	}
}

namespace Calretec.ExpertEstimation.Security.QuotationComparisons.QuotationComparisonDetails.QuotationComparisonResources
{
	[PrivilegeMetaData(_Id ,_Name )]
	public class AutoCreateResourcePrivilege : ProjectPrivilege
	{
		public AutoCreateResourcePrivilege()
		{
		}

		internal const string _Id = "{BFD0E361-55BE-4BE8-A7A8-5C0F6A151454}";
		internal const string _Name = "Auto Create Resource";
	}
}

namespace Calretec.ExpertEstimation.Security.QuotationComparisons.QuotationComparisonDetails.QuotationComparisonResources
{
	[PrivilegeMetaData(_Id ,_Name )]
	public class CloneResourcePrivilege : ProjectPrivilege
	{
		public CloneResourcePrivilege()
		{
		}

		internal const string _Id = "{B35AE7D7-013A-4E59-B61D-5860192E6FB2}";
		internal const string _Name = "Clone Resource";
	}
}

namespace Calretec.ExpertEstimation.Security.QuotationComparisons.QuotationComparisonDetails.QuotationComparisonResources
{
	[PrivilegeMetaData(_Id ,_Name )]
	public class CopyQuotationComparisonResourcesPrivilege : ProjectPrivilege
	{
		public CopyQuotationComparisonResourcesPrivilege()
		{
		}

		internal const string _Id = "{F56650AD-4BDD-456B-822C-5C4113ADAAB7}";
		internal const string _Name = "Copy Quotation Comparison Resources";
	}
}

namespace Calretec.ExpertEstimation.Security.QuotationComparisons.QuotationComparisonDetails.QuotationComparisonResources
{
	/// <summary>
	/// Drag and Drop, Move Down and Move Up are three distinct privileges with separate ids, and
	/// none is declared in terms of another.
	/// </summary>
	[PrivilegeMetaData(_Id ,_Name )]
	public class DragAndDropPrivilege : ProjectPrivilege
	{
		public DragAndDropPrivilege()
		{
		}

		internal const string _Id = "{B224B6A0-AFB2-4224-8C47-318F8928F86A}";
		internal const string _Name = "Drag and Drop";
	}
}

namespace Calretec.ExpertEstimation.Security.QuotationComparisons.QuotationComparisonDetails.QuotationComparisonResources
{
	/// <summary>
	/// Edit and view privileges for the resources grid are separate entries, independent of the
	/// edit and view privileges declared for the details level.
	/// </summary>
	[PrivilegeMetaData(_Id ,_Name )]
	public class EditQuotationComparisonResourcesPrivilege : ProjectPrivilege
	{
		public EditQuotationComparisonResourcesPrivilege()
		{
		}

		internal const string _Id = "{36F04EFD-CC83-4AF2-A910-35534B6060D0}";
		internal const string _Name = "Edit Quotation Comparison Resources";
	}
}

namespace Calretec.ExpertEstimation.Security.QuotationComparisons.QuotationComparisonDetails.QuotationComparisonResources
{
	[PrivilegeMetaData(_Id ,_Name )]
	public class MatchQuantityPrivilege : ProjectPrivilege
	{
		public MatchQuantityPrivilege()
		{
		}

		internal const string _Id = "{477E531C-4536-47D2-AD74-A5184F023E9F}";
		internal const string _Name = "Match Quantity";
	}
}

namespace Calretec.ExpertEstimation.Security.QuotationComparisons.QuotationComparisonDetails.QuotationComparisonResources
{
	[PrivilegeMetaData(_Id ,_Name )]
	public class MoveDownPrivilege : ProjectPrivilege
	{
		public MoveDownPrivilege()
		{
		}

		internal const string _Id = "{F3B34599-23B5-482C-9F94-D334379DF62B}";
		internal const string _Name = "Move Down";
	}
}

namespace Calretec.ExpertEstimation.Security.QuotationComparisons.QuotationComparisonDetails.QuotationComparisonResources
{
	[PrivilegeMetaData(_Id ,_Name )]
	public class MoveUpPrivilege : ProjectPrivilege
	{
		public MoveUpPrivilege()
		{
		}

		internal const string _Id = "{A83AC88C-FDAE-4FDA-A205-5AE7A406ECC8}";
		internal const string _Name = "Move Up";
	}
}

namespace Calretec.ExpertEstimation.Security.QuotationComparisons.QuotationComparisonDetails.QuotationComparisonResources
{
	[PrivilegeMetaData(_Id ,_Name )]
	public class RemoveItemsPrivilege : ProjectPrivilege
	{
		public RemoveItemsPrivilege()
		{
		}

		internal const string _Id = "{F98177FC-DDF5-4FE2-8522-AC6292C90172}";
		internal const string _Name = "Remove Items";
	}
}

namespace Calretec.ExpertEstimation.Security.QuotationComparisons.QuotationComparisonDetails.QuotationComparisonResources
{
	/// <summary>
	/// The view privilege for the resources grid. Its display name mirrors the class name word for
	/// word, minus the Privilege suffix.
	/// </summary>
	[PrivilegeMetaData(_Id ,_Name )]
	public class ViewQuotationComparisonResourcesPrivilege : ProjectPrivilege
	{
		public ViewQuotationComparisonResourcesPrivilege()
		{
		}

		internal const string _Id = "{64AA0E3B-37C0-4C5F-B001-FCBB9FAAE01D}";
		internal const string _Name = "View Quotation Comparison Resources";
	}
}
