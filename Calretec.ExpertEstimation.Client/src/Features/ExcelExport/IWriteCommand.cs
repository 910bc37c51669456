/*
 * A single EPPlus worksheet command. The worksheet is passed by ref, so the command can replace
 * it.
 */
using OfficeOpenXml;

namespace Calretec.ExpertEstimation.Client.Features.ExcelExport
{
    public interface IWriteCommand
    {
        void Execute(ref ExcelWorksheet worksheet);
    }
}
