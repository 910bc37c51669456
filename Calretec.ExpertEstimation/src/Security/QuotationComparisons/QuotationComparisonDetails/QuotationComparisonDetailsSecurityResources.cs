/*
 * Declares eleven project-level privileges for the quotation comparison details screen: managing
 * quoters, copying and pasting details, editing, undo and redo, and viewing. Every class has the
 * same shape: an empty public constructor plus _Id and _Name constants passed to
 * PrivilegeMetaData. Several of these type names repeat in other namespaces, so code that refers
 * to them must qualify or import the right namespace.
 */
using Calretec.ExpertEstimation.Attributes;

namespace Calretec.ExpertEstimation.Security.QuotationComparisons.QuotationComparisonDetails
{
	[PrivilegeMetaData(_Id ,_Name )]
	public class AddQuoterPrivilege : ProjectPrivilege
	{
		public AddQuoterPrivilege()
		{
		}

		internal const string _Id = "{95D2DEFE-0101-4785-B43F-2ED1738BDC37}";
		internal const string _Name = "Add Quoter";
	}
}

namespace Calretec.ExpertEstimation.Security.QuotationComparisons.QuotationComparisonDetails
{
	[PrivilegeMetaData(_Id ,_Name )]
	public class CloneQuoterPrivilege : ProjectPrivilege
	{
		public CloneQuoterPrivilege()
		{
		}

		internal const string _Id = "{9F10653A-C6AE-4EBB-AD13-423236A544DC}";
		internal const string _Name = "Clone Quoter";
	}
}

namespace Calretec.ExpertEstimation.Security.QuotationComparisons.QuotationComparisonDetails
{
	[PrivilegeMetaData(_Id ,_Name )]
	public class ConfirmQuoterPrivilege : ProjectPrivilege
	{
		public ConfirmQuoterPrivilege()
		{
		}

		internal const string _Id = "{B89FD054-0936-43AB-9F9C-63428EF975BC}";
		internal const string _Name = "Confirm Selected Quoter";
	}
}

namespace Calretec.ExpertEstimation.Security.QuotationComparisons.QuotationComparisonDetails
{
	[PrivilegeMetaData(_Id ,_Name )]
	public class CopyQuotationComparisonDetailsPrivilege : ProjectPrivilege
	{
		public CopyQuotationComparisonDetailsPrivilege()
		{
		}

		internal const string _Id = "{0B18F40C-04F2-40F0-8EAF-CEEDC60DB04B}";
		internal const string _Name = "Copy Quotation Comparison Details";
	}
}

namespace Calretec.ExpertEstimation.Security.QuotationComparisons.QuotationComparisonDetails
{
	/// <summary>
	/// A class with this same name exists in the parent QuotationComparisons namespace with a
	/// different id and display name. A file that imports both namespaces must qualify the name to
	/// avoid an ambiguous reference.
	/// </summary>
	[PrivilegeMetaData(_Id ,_Name )]
	public class EditQuotationComparisonsPrivilege : ProjectPrivilege
	{
		public EditQuotationComparisonsPrivilege()
		{
		}

		internal const string _Id = "{13013177-E42D-4084-8DBA-736B46EC1ABE}";
		/// <summary>
		/// The word "Details" in the display name is what separates it from the parent namespace's
		/// "Edit Quotation Comparisons" in any list of names.
		/// </summary>
		internal const string _Name = "Edit Quotation Comparison Details";
	}
}

namespace Calretec.ExpertEstimation.Security.QuotationComparisons.QuotationComparisonDetails
{
	[PrivilegeMetaData(_Id ,_Name )]
	public class MarkQuoterAsSelectedPrivilege : ProjectPrivilege
	{
		public MarkQuoterAsSelectedPrivilege()
		{
		}

		internal const string _Id = "{C1A11F96-8333-451F-A385-E8EA174D128D}";
		internal const string _Name = "Mark Quoter As Selected";
	}
}

namespace Calretec.ExpertEstimation.Security.QuotationComparisons.QuotationComparisonDetails
{
	[PrivilegeMetaData(_Id ,_Name )]
	public class PasteCellComparisonDetailsPrivilege : ProjectPrivilege
	{
		public PasteCellComparisonDetailsPrivilege()
		{
		}

		/// <summary>
		/// The display name adds "Quotation", which the class name lacks, so it cannot be derived
		/// from the type name.
		/// </summary>
		internal const string _Id = "{D01EA434-9C28-40C5-93D7-E7640620D6D5}";
		internal const string _Name = "Paste Cell Quotation Comparison Details";
	}
}

namespace Calretec.ExpertEstimation.Security.QuotationComparisons.QuotationComparisonDetails
{
	/// <summary>
	/// RedoPrivilege and UndoPrivilege here share both class name and display name with their
	/// counterparts in the QuotationComparisons namespace. Only the namespace and the id
	/// distinguish them, so the id is the value to key on.
	/// </summary>
	[PrivilegeMetaData(_Id ,_Name )]
	public class RedoPrivilege : ProjectPrivilege
	{
		public RedoPrivilege()
		{
		}

		internal const string _Id = "{B072161B-DB80-4E7F-A1D9-3334C0CB6653}";
		internal const string _Name = "Redo";
	}
}

namespace Calretec.ExpertEstimation.Security.QuotationComparisons.QuotationComparisonDetails
{
	[PrivilegeMetaData(_Id ,_Name )]
	public class RemoveQuoterPrivilege : ProjectPrivilege
	{
		public RemoveQuoterPrivilege()
		{
		}

		internal const string _Id = "{53F1B089-A9D2-4274-9037-35E33AA6CEED}";
		internal const string _Name = "Remove Quoter";
	}
}

namespace Calretec.ExpertEstimation.Security.QuotationComparisons.QuotationComparisonDetails
{
	/// <summary>
	/// Its id differs from every other UndoPrivilege id in this document, so each undo action is a
	/// separate privilege entry.
	/// </summary>
	[PrivilegeMetaData(_Id ,_Name )]
	public class UndoPrivilege : ProjectPrivilege
	{
		public UndoPrivilege()
		{
		}

		internal const string _Id = "{8B198F99-5339-4ACA-B488-00A0648D9F31}";
		internal const string _Name = "Undo";
	}
}

namespace Calretec.ExpertEstimation.Security.QuotationComparisons.QuotationComparisonDetails
{
	[PrivilegeMetaData(_Id ,_Name )]
	public class ViewQuotationComparisonDetailsPrivilege : ProjectPrivilege
	{
		public ViewQuotationComparisonDetailsPrivilege()
		{
		}

		internal const string _Id = "{F05BB157-65D4-46FC-AFF4-D5585B69300B}";
		internal const string _Name = "View Quotation Comparison Details";
	}
}
