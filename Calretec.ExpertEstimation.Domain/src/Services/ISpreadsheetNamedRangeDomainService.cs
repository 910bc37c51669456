/*
 * Declares validation of a named cell and extraction of named cells as string-to-decimal
 * dictionaries from spreadsheet data given as bytes or a stream. Only the byte overload defaults
 * importNumericNamedCellsOnly to false.
 */
using System.Collections.Generic;
using System.IO;

namespace Calretec.ExpertEstimation.Domain.Services
{
    public interface ISpreadsheetNamedRangeDomainService
    {
        bool IsNamedCellValid(string namedCell);

        Dictionary<string, decimal> RetrieveNamedCells(byte[] dataBytes, string fileName, bool importNumericNamedCellsOnly = false);
        Dictionary<string, decimal> RetrieveNamedCells(Stream dataStream, string fileName, bool importNumericNamedCellsOnly);
    }
}
