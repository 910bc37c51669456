using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.ClientInfrastructure.ImportExport
{
	/// <summary>
	/// Acts as a full abstraction to mutate content for Excel generation using DevExpress spreadsheet library and components.
	/// </summary>
    public interface IExcelExporter : IDisposable
	{
		/// <summary>
		/// Adds a worksheet to the workbook.
		/// </summary>
		/// <param name="rows">Rows of that include all the items to be printed on this worksheet.</param>
		/// <param name="sheetName">The worksheet name.</param>
		/// <param name="includeHeader">Optional. Set to false to omit a header row; default is true.</param>
		/// <returns></returns>
		IExcelExporter AddSheet(IEnumerable<IExcelRow> rows, string sheetName = null, bool includeHeader = true);

		/// <summary>
		/// Initialises the workbook such that new worksheets can be added to it from here. 
		/// </summary>
		/// <param name="filePath"></param>
		/// <returns></returns>
		IExcelExporter BeginWorkbook(string filePath);
	}
}
