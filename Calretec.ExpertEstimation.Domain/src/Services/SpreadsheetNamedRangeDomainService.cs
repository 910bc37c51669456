/*
 * Checks candidate variable names and reads workbook-level named ranges from an Excel package
 * through EPPlus. The byte-array overload wraps the data in a memory stream and delegates to the
 * stream overload. That overload returns an empty dictionary when the workbook has no worksheets
 * or no names collection. Otherwise it maps each name to a decimal.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Calretec.ExpertEstimation.Calculations.Contexts;
using Calretec.ExpertEstimation.Constants;
using OfficeOpenXml;

namespace Calretec.ExpertEstimation.Domain.Services
{
    public class SpreadsheetNamedRangeDomainService : DomainService, ISpreadsheetNamedRangeDomainService
    {
        /// <summary>
        /// A name is valid only if it is not a reserved matrix variable and matches neither the
        /// line-reference pattern nor the invalid-variable pattern.
        /// </summary>
        public bool IsNamedCellValid(string namedCell) => 
            !MatrixItemCostEstimateLineCalculationContext.MatrixItemReservedVariablesForMatrixDefines.Contains(namedCell)
            && !CommonConstants.LineReferencingVariableRegex.IsMatch(namedCell)
            && !CommonConstants.InvalidVariableRegex.IsMatch(namedCell);

        public Dictionary<string, decimal> RetrieveNamedCells(byte[] dataBytes, string fileName, bool importNumericNamedCellsOnly = false)
        {
            // The stream is disposed when the delegated call returns, after the dictionary has
            // been fully built.
            using (var stream = new MemoryStream(dataBytes))
            {
                return RetrieveNamedCells(stream, fileName, importNumericNamedCellsOnly);
            }
        }

        public Dictionary<string, decimal> RetrieveNamedCells(Stream dataStream, string fileName, bool importNumericNamedCellsOnly)
        {
            using (var excelPackageUtility = new ExcelPackage(dataStream))
            {
                bool hasWorksheets;
                try
                {
                    hasWorksheets = excelPackageUtility.Workbook.Worksheets.Any();
                }
                catch (Exception)
                {
                    hasWorksheets = excelPackageUtility.Workbook.Worksheets.Any();
                }

                if (!hasWorksheets || excelPackageUtility.Workbook.Names == null)
                    return new Dictionary<string, decimal>();

                var namedCells = new Dictionary<string, decimal>();

                // Only workbook-scoped names are read; names scoped to a single worksheet are not
                // in this collection.
                foreach (var namedRanges in excelPackageUtility.Workbook.Names)
                {
                    // A name whose read or conversion throws a NullReferenceException or
                    // OverflowException is skipped and the loop continues.
                    try
                    {
                        // EPPlus reports numeric values as double, so 3.5 becomes 3.5m, while text
                        // or other types fall to the else branch.
                        if (namedRanges.Value is double)
                            namedCells.Add(namedRanges.Name, Convert.ToDecimal(namedRanges.Value));
                        else
                        {
                            // Non-numeric names are kept with value 0 unless only numeric names
                            // were requested, in which case they are left out.
                            if (importNumericNamedCellsOnly == false)
                                namedCells.Add(namedRanges.Name, 0);
                        }
                            
                    }

                    catch (NullReferenceException)
                    { }
                    catch (OverflowException)
                    { }
                }
                return namedCells;
            }
        }
    }
}
