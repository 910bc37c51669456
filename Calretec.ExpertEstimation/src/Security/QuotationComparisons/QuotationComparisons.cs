/*
 * Declares eight project-level privileges for the quotation comparisons list, one level above
 * comparison details. They cover adding, copying, editing, removing and viewing comparisons, undo
 * and redo, and viewing the result analysis. EditQuotationComparisonsPrivilege, RedoPrivilege and
 * UndoPrivilege are reused as names in the nested QuotationComparisonDetails namespace, so a file
 * that imports both namespaces must qualify these names.
 */
using Calretec.ExpertEstimation.Attributes;

namespace Calretec.ExpertEstimation.Security.QuotationComparisons
{
	[PrivilegeMetaData(_Id ,_Name )]
	public class AddQuotationComparisonPrivilege : ProjectPrivilege
	{
		public AddQuotationComparisonPrivilege()
		{
		}

		internal const string _Id = "{CEE2E373-AAA7-4D73-89E1-6A34C766187C}";
		internal const string _Name = "Add Quotation Comparison";
	}
}

namespace Calretec.ExpertEstimation.Security.QuotationComparisons
{
	[PrivilegeMetaData(_Id ,_Name )]
	public class CopyQuotationComparisonsPrivilege : ProjectPrivilege
	{
		public CopyQuotationComparisonsPrivilege()
		{
		}

		internal const string _Id = "{48FE7DCF-E310-4086-9953-FF21062D5BD9}";
		internal const string _Name = "Copy Quotation Comparisons";
	}
}

namespace Calretec.ExpertEstimation.Security.QuotationComparisons
{
	/// <summary>
	/// Shares its class name with the details-level class, but not its id or its display name,
	/// which lacks "Details".
	/// </summary>
	[PrivilegeMetaData(_Id ,_Name )]
	public class EditQuotationComparisonsPrivilege : ProjectPrivilege
	{
		public EditQuotationComparisonsPrivilege()
		{
		}

		internal const string _Id = "{9692B89B-F397-482C-B246-EAA8CE15A899}";
		internal const string _Name = "Edit Quotation Comparisons";
	}
}

namespace Calretec.ExpertEstimation.Security.QuotationComparisons
{
	/// <summary>
	/// The display name "Redo" is shared with the details-level RedoPrivilege. The display name
	/// alone cannot tell the two apart; only the id does.
	/// </summary>
	[PrivilegeMetaData(_Id ,_Name )]
	public class RedoPrivilege : ProjectPrivilege
	{
		public RedoPrivilege()
		{
		}

		internal const string _Id = "{6C55291F-BB13-4AEC-87FA-9AF91B9F6AF4}";
		internal const string _Name = "Redo";
	}
}

namespace Calretec.ExpertEstimation.Security.QuotationComparisons
{
	[PrivilegeMetaData(_Id ,_Name )]
	public class RemoveQuotationComparisonsPrivilege : ProjectPrivilege
	{
		public RemoveQuotationComparisonsPrivilege()
		{
		}

		internal const string _Id = "{086758AF-774B-47C1-93B6-7FCD8C15C529}";
		internal const string _Name = "Remove Quotation Comparisons";
	}
}

namespace Calretec.ExpertEstimation.Security.QuotationComparisons
{
	[PrivilegeMetaData(_Id ,_Name )]
	public class UndoPrivilege : ProjectPrivilege
	{
		public UndoPrivilege()
		{
		}

		internal const string _Id = "{78EC40CE-3BD1-40AE-9AA2-829678AB5F90}";
		internal const string _Name = "Undo";
	}
}

namespace Calretec.ExpertEstimation.Security.QuotationComparisons
{
	[PrivilegeMetaData(_Id ,_Name )]
	public class ViewQuotationComparisonsPrivilege : ProjectPrivilege
	{
		public ViewQuotationComparisonsPrivilege()
		{
		}

		internal const string _Id = "{133F6956-1E68-4A5B-A316-B9B44A4A8C8B}";
		internal const string _Name = "View Quotation Comparisons";
	}
}

namespace Calretec.ExpertEstimation.Security.QuotationComparisons
{
	/// <summary>
	/// The class name says Result Analysis, while the display name says Comparison Analysis. The
	/// copy privilege for this view is declared in the QuotationResultsAnalysis namespace.
	/// </summary>
	[PrivilegeMetaData(_Id ,_Name )]
	public class ViewQuotationResultAnalysisPrivilege : ProjectPrivilege
	{
		public ViewQuotationResultAnalysisPrivilege()
		{
		}

		internal const string _Id = "{340F5048-AF36-4ABF-99E4-92BFD2310F30}";
		internal const string _Name = "View Quotation Comparison Analysis";
	}
}
