using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.ImportExport
{
	/// <summary>
	/// Provides an abstraction to report the results of processing an Excel spreadsheet file, how many sheets, rows and the rows that succeeded or failed validation. 
	/// </summary>
    public interface IExcelImporter : IDisposable
	{
		/// <summary>
		/// The validation tree of results. This reports on the number of rows, number of succeeded and number of failed, as well as how many sheets there are and how many succeeded or failed validation. 
		/// </summary>
		ValidationResultNode ValidationRoot { get; }

		/// <summary>
		/// Opens the workbook, specified by <paramref name="filePath"/> and in a safe sense, readonly. 
		/// </summary>
		/// <param name="filePath"></param>
		/// <returns></returns>
		IExcelImporter OpenReadOnly(string filePath);

		/// <summary>
		/// Validates the rows for the specified <paramref name="sheetName"/>. 
		/// </summary>
		/// <typeparam name="TRow"></typeparam>
		/// <param name="sheetName"></param>
		/// <param name="dataRows">Raw rows are provided to provided typed data mappings raw access to the data.</param>
		/// <param name="mappedRows">Mapped rows converted to <typeparamref name="TRow"/> if <paramref name="startRow"/> is not provided the top 20 rows are examined to determine the header row, it is assumed that all rows in between there and the returned rows can be matched up. Mapped rows are objects such that all data is mapped.</param>
		/// <param name="startRow">The first row in the workbook to scan for header, if not provided uses top 20 rows. All rows between <paramref name="startRow"/> and mapped rows are considered as well.</param>
		/// <returns></returns>
		ValidationResultNode ValidateSheet<TRow>(string sheetName, out string[][] dataRows, out TRow[] mappedRows, int? startRow = null) where TRow : class, IExcelRow, new();
	}
}
