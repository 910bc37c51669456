/*
 * Declares four project privileges for quotation details: automatic proportioning, copy, edit and
 * view. Each one subclasses ProjectPrivilege, and its PrivilegeMetaData attribute reads the id and
 * display name from the class's own constants, so the attribute and the fields always hold the
 * same values.
 */
using Calretec.ExpertEstimation.Attributes;

namespace Calretec.ExpertEstimation.Security.QuotationComparisons.QuotationComparisonDetails.QuotationDetails
{
	/// <summary>
	/// Grants running automatic proportioning on quotation details.
	/// </summary>
	[PrivilegeMetaData(_Id ,_Name )]
	public class AutomaticProportioningPrivilege : ProjectPrivilege
	{
		/// <summary>
		/// This empty parameterless constructor implicitly calls the base ProjectPrivilege
		/// constructor.
		/// </summary>
		public AutomaticProportioningPrivilege()
		{
		}

		/// <summary>
		/// These must be const because attribute arguments have to be compile-time constants. The
		/// id is written in braced GUID form, like the others in this file.
		/// </summary>
		internal const string _Id = "{57DF70A1-331C-4D35-A732-8E64C4616D1C}";
		internal const string _Name = "Automatic Proportioning";
	}
}

namespace Calretec.ExpertEstimation.Security.QuotationComparisons.QuotationComparisonDetails.QuotationDetails
{
	/// <summary>
	/// Grants copying quotation details.
	/// </summary>
	[PrivilegeMetaData(_Id ,_Name )]
	public class CopyQuotationDetailsPrivilege : ProjectPrivilege
	{
		public CopyQuotationDetailsPrivilege()
		{
		}

		internal const string _Id = "{F2835DA4-A724-4433-9060-5508B67AA86F}";
		internal const string _Name = "Copy Quotation Details";
	}
}

namespace Calretec.ExpertEstimation.Security.QuotationComparisons.QuotationComparisonDetails.QuotationDetails
{
	/// <summary>
	/// Grants editing quotation details.
	/// </summary>
	[PrivilegeMetaData(_Id ,_Name )]
	public class EditQuotationDetailsPrivilege : ProjectPrivilege
	{
		public EditQuotationDetailsPrivilege()
		{
		}

		/// <summary>
		/// Editing and viewing carry separate ids, so each is granted on its own.
		/// </summary>
		internal const string _Id = "{FADBCC36-4221-47A9-9AD2-C39BF175E9DF}";
		internal const string _Name = "Edit Quotation Details";
	}
}

namespace Calretec.ExpertEstimation.Security.QuotationComparisons.QuotationComparisonDetails.QuotationDetails
{
	/// <summary>
	/// Grants read access to quotation details.
	/// </summary>
	[PrivilegeMetaData(_Id ,_Name )]
	public class ViewQuotationDetailsPrivilege : ProjectPrivilege
	{
		public ViewQuotationDetailsPrivilege()
		{
		}

		internal const string _Id = "{98347302-DDE1-414A-A1BA-F5881616CC0C}";
		/// <summary>
		/// This is only the display text; the attribute pairs it with _Id above.
		/// </summary>
		internal const string _Name = "View Quotation Details";
	}
}
