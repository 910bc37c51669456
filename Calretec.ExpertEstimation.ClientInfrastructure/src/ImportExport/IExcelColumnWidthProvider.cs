using System.Collections.Generic;

namespace Calretec.ExpertEstimation.ClientInfrastructure.ImportExport
{
	/// <summary>
	/// Provides an ordered collection of Excel column widths determined from the objects serialised form, excluding columns not required or set to be excluded from exports. 
	/// </summary>
	public interface IExcelColumnWidthProvider
	{
		/// <summary>
		/// Gets a suggested list of column widths.
		/// </summary>
		/// <returns></returns>
		IReadOnlyList<ExcelColumnWidth> GetSuggestedColumnWidths();
	}
}
