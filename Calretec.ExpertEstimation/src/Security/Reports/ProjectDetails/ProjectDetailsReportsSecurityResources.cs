/*
 * Declares ten project-level privileges for viewing project detail reports. They range from cash
 * flow and currency analysis to notes, take-off calculations, to-do lists, user-defined columns
 * and four quotation comparison reports. The classes hold no state and share one shape: an empty
 * constructor, and _Id and _Name constants bound to the PrivilegeMetaData attribute, which
 * attaches the id and name to the type.
 */
using Calretec.ExpertEstimation.Attributes;

namespace Calretec.ExpertEstimation.Security.Reports.ProjectDetails
{
	[PrivilegeMetaData(_Id ,_Name )]
	public class ViewCashFlowResultsReportPrivilege : ProjectPrivilege
	{
		public ViewCashFlowResultsReportPrivilege()
		{
		}

		internal const string _Id = "{CB1C78AD-E37F-4B5E-9E90-85287AEB5580}";
		internal const string _Name = "View Cash Flow Results Report";
	}
}

namespace Calretec.ExpertEstimation.Security.Reports.ProjectDetails
{
	/// <summary>
	/// This attribute has no space before the comma, unlike the others in the file. The arguments
	/// and their order are the same.
	/// </summary>
	[PrivilegeMetaData(_Id, _Name)]
	public class ViewCurrencyAnalysisReportPrivilege : ProjectPrivilege
	{
		public ViewCurrencyAnalysisReportPrivilege()
		{
		}

		internal const string _Id = "{3A6804C2-B7B1-47FD-B007-003E79258106}";
		internal const string _Name = "View Currency Analysis Report";
	}
}

namespace Calretec.ExpertEstimation.Security.Reports.ProjectDetails
{
	/// <summary>
	/// Report privilege for project notes. Viewing the report is the only right it names.
	/// </summary>
	[PrivilegeMetaData(_Id ,_Name )]
	public class ViewProjectNotesReportPrivilege : ProjectPrivilege
	{
		public ViewProjectNotesReportPrivilege()
		{
		}

		internal const string _Id = "{5C453BFA-2241-4828-80B6-12162BF5D8DD}";
		internal const string _Name = "View Project Notes Report";
	}
}

namespace Calretec.ExpertEstimation.Security.Reports.ProjectDetails
{
	/// <summary>
	/// The four quotation comparison report privileges (details, independent cost estimate, quote
	/// details and comparisons) are report-side entries, separate from the screen privileges in the
	/// QuotationComparisons namespaces.
	/// </summary>
	[PrivilegeMetaData(_Id ,_Name )]
	public class ViewQuotationComparisonDetailsReportPrivilege : ProjectPrivilege
	{
		public ViewQuotationComparisonDetailsReportPrivilege()
		{
		}

		internal const string _Id = "{20892822-93AB-4FD2-BCB8-132CF7B660B4}";
		internal const string _Name = "View Quotation Comparison Details Report";
	}
}

namespace Calretec.ExpertEstimation.Security.Reports.ProjectDetails
{
	/// <summary>
	/// The longest display name in this file. It repeats the class name word for word without the
	/// Privilege suffix.
	/// </summary>
	[PrivilegeMetaData(_Id ,_Name )]
	public class ViewQuotationComparisonIndependentCostEstimateReportPrivilege : ProjectPrivilege
	{
		public ViewQuotationComparisonIndependentCostEstimateReportPrivilege()
		{
		}

		internal const string _Id = "{3fc52b8f-c55e-4b9d-810f-64cf9e0f3b95}";
		internal const string _Name = "View Quotation Comparison Independent Cost Estimate Report";
	}
}

namespace Calretec.ExpertEstimation.Security.Reports.ProjectDetails
{
	[PrivilegeMetaData(_Id ,_Name )]
	public class ViewQuotationComparisonQuoteDetailsReportPrivilege : ProjectPrivilege
	{
		public ViewQuotationComparisonQuoteDetailsReportPrivilege()
		{
		}

		internal const string _Id = "{9D57CB4D-B7B5-4685-9BF8-CF3D5A3C1046}";
		internal const string _Name = "View Quotation Comparison Quote Details Report";
	}
}

namespace Calretec.ExpertEstimation.Security.Reports.ProjectDetails
{
	[PrivilegeMetaData(_Id ,_Name )]
	public class ViewQuotationComparisonsReportPrivilege : ProjectPrivilege
	{
		public ViewQuotationComparisonsReportPrivilege()
		{
		}

		internal const string _Id = "{F1DD669D-81E7-4C41-B1EF-8DC22D5818D1}";
		internal const string _Name = "View Quotation Comparisons Report";
	}
}

namespace Calretec.ExpertEstimation.Security.Reports.ProjectDetails
{
	/// <summary>
	/// Covers only the take-off calculations report. No edit privilege for take-off calculations is
	/// declared here.
	/// </summary>
	[PrivilegeMetaData(_Id ,_Name )]
	public class ViewTakeOffCalculationsReportPrivilege : ProjectPrivilege
	{
		public ViewTakeOffCalculationsReportPrivilege()
		{
		}

		internal const string _Id = "{9C218D36-528D-4081-96DF-18DB15DF0AD7}";
		internal const string _Name = "View Take Off Calculations Report";
	}
}

namespace Calretec.ExpertEstimation.Security.Reports.ProjectDetails
{
	/// <summary>
	/// To-do list report view. Its display name keeps the spaced "To Do" form of the class name.
	/// </summary>
	[PrivilegeMetaData(_Id ,_Name )]
	public class ViewToDoListReportPrivilege : ProjectPrivilege
	{
		public ViewToDoListReportPrivilege()
		{
		}

		internal const string _Id = "{4349CDA3-87D4-4047-AE5E-D8E5371D792F}";
		internal const string _Name = "View To Do List Report";
	}
}

namespace Calretec.ExpertEstimation.Security.Reports.ProjectDetails
{
	[PrivilegeMetaData(_Id ,_Name )]
	public class ViewUserDefinedColumnReportPrivilege : ProjectPrivilege
	{
		public ViewUserDefinedColumnReportPrivilege()
		{
		}

		internal const string _Id = "{26F73D10-135A-47FE-8A0D-54031F8CFBA7}";
		internal const string _Name = "View User Defined Column Report";
	}
}
