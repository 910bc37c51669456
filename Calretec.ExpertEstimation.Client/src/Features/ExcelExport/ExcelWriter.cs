using System.Collections.Generic;
using System.IO;
using OfficeOpenXml;

namespace Calretec.ExpertEstimation.Client.Features.ExcelExport
{
    /// <summary>
    /// Writes an Excel workbook: one worksheet per WorksheetCommands (named after it), filled by
    /// its write commands in order. An existing file is replaced.
    /// </summary>
    public class ExcelWriter : IExcelWriter
    {
        public void Write(FileInfo fileInfo, IEnumerable<WorksheetCommands> worksheetCommands)
        {
            if (fileInfo.Exists)
            {
                fileInfo.Delete();
            }

            using (var package = new ExcelPackage(fileInfo))
            {
                foreach (var sheet in worksheetCommands ?? new WorksheetCommands[0])
                {
                    var worksheet = package.Workbook.Worksheets[sheet.WorksheetName] ?? package.Workbook.Worksheets.Add(sheet.WorksheetName);
                    foreach (var command in sheet.Commands)
                    {
                        command.Execute(ref worksheet);
                    }
                }

                package.Save();
            }
        }
    }
}
