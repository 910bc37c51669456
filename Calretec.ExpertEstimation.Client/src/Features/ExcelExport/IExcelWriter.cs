/*
 * Writes a sequence of worksheet command sets to the file described by the FileInfo.
 */
using System.Collections.Generic;
using System.IO;

namespace Calretec.ExpertEstimation.Client.Features.ExcelExport
{
    public interface IExcelWriter
    {
        void Write(FileInfo fileInfo, IEnumerable<WorksheetCommands> worksheetCommands);
    }
}
