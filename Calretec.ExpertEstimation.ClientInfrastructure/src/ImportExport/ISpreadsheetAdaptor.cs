using System.Collections.Generic;

namespace Calretec.ExpertEstimation.ClientInfrastructure.ImportExport
{
    /// <summary>
    /// An adaptor that acts as an abstraction over different spreadsheet libraries. 
    /// </summary>
    public interface ISpreadsheetAdaptor
	{		
		/// <summary>
		/// Opens the spreadsheet file in the specified path.
		/// </summary>
		/// <param name="filePath"></param>
		void Open(string filePath);

		/// <summary>
		/// Indicates whether the specified sheet, identified by name exists in the specified spreadsheet file. 
		/// </summary>
		/// <param name="sheetName"></param>
		/// <returns></returns>
		bool SheetExists(string sheetName);

		/// <summary>
		/// Gets a list of sheet names.
		/// </summary>
		/// <returns></returns>
		IEnumerable<string> GetSheetNames();

		/// <summary>
		/// Gets last row in sheet. 
		/// </summary>
		/// <param name="sheetName"></param>
		/// <returns></returns>
		int GetLastRow(string sheetName);

		/// <summary>
		/// Reads a row from the specified sheet. 
		/// </summary>
		/// <param name="sheetName"></param>
		/// <param name="rowIndex"></param>
		/// <returns></returns>
		string[] ReadRow(string sheetName, int rowIndex);
    }
}
