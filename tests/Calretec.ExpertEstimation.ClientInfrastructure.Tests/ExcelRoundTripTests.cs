/*
 * Exports rows to an .xlsx file and reads the file back. Each row class declares its columns with
 * ExcelStyle attributes: the header text, a style key from the registry and, for the note column,
 * a width of 18. The registry gets BaseFont and DefaultRounding and then Defaults() before an
 * exporter uses it. The first test imports the file with the project's importer; the second reads
 * the column width with EPPlus.
 */
using System;
using System.IO;
using Calretec.ExpertEstimation.ClientInfrastructure.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.ImportExport;
using DevExpress.Export.Xl;
using OfficeOpenXml;
using Xunit;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Tests
{
    /// <summary>
    /// The importer validates these rows on a sheet named "ResourceRate", with the header row Code,
    /// Rate.
    /// </summary>
    public class ResourceRateRow : IExcelRow
    {
        [ExcelStyle("Code", ExcelStyleRegistry.TextKey)]
        public string Code { get; set; }

        [ExcelStyle("Rate", ExcelStyleRegistry.DecimalKey)]
        public decimal Rate { get; set; }
    }

    public class ResourceNoteRow : IExcelRow
    {
        /// <summary>
        /// The third argument is the column width in characters, which the second test checks.
        /// </summary>
        [ExcelStyle("Note", ExcelStyleRegistry.TextKey, 18)]
        public string Note { get; set; }
    }

    public class ExcelRoundTripTests
    {
        [Fact]
        public void ExportedSheetImportsBackToTheSameRows()
        {
            // A unique file name for each run; the finally block deletes it.
            var file = Path.Combine(Path.GetTempPath(), "ExcelRoundTrip-" + Guid.NewGuid() + ".xlsx");
            try
            {
                var registry = new ExcelStyleRegistry { BaseFont = new XlFont { Name = "Calibri" }, DefaultRounding = 2 };
                // Called after the font and rounding are set.
                registry.Defaults();
                // The using block closes the exporter before the same file is opened for reading.
                using (var exporter = new ExcelExporter(registry))
                {
                    exporter.BeginWorkbook(file).AddSheet(new IExcelRow[]
                    {
                        new ResourceRateRow { Code = "LAB", Rate = 45.5m },
                        new ResourceRateRow { Code = "PLT", Rate = 120m }
                    });
                }

                using (var importer = new ExcelImporter())
                {
                    // Returns the validation result, the raw cell rows (header first) and the
                    // typed rows.
                    var result = importer.OpenReadOnly(file).ValidateSheet<ResourceRateRow>("ResourceRate", out var dataRows, out var rows);

                    Assert.True(result.IsValid);
                    // The raw rows start with the header; the typed rows leave it out, so there
                    // are two of them.
                    Assert.Equal(new[] { "Code", "Rate" }, dataRows[0]);
                    Assert.Equal(2, rows.Length);
                    Assert.Equal("LAB", rows[0].Code);
                    // 45.5 comes back unchanged with rounding set to 2.
                    Assert.Equal(45.5m, rows[0].Rate);
                    Assert.Equal("PLT", rows[1].Code);
                    Assert.Equal(120m, rows[1].Rate);
                }
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void AColumnWidthGivenInCharactersIsTheExportedColumnWidth()
        {
            var file = Path.Combine(Path.GetTempPath(), "ExcelColumnWidth-" + Guid.NewGuid() + ".xlsx");
            try
            {
                var registry = new ExcelStyleRegistry { BaseFont = new XlFont { Name = "Calibri" }, DefaultRounding = 2 };
                registry.Defaults();
                using (var exporter = new ExcelExporter(registry))
                {
                    exporter.BeginWorkbook(file).AddSheet(new IExcelRow[] { new ResourceNoteRow { Note = "Night rate" } });
                }

                using (var package = new ExcelPackage(new FileInfo(file)))
                {
                    // EPPlus numbers worksheets and columns from 1 here; the last argument
                    // compares the widths rounded to one decimal place.
                    Assert.Equal(18, package.Workbook.Worksheets[1].Column(1).Width, 1);
                }
            }
            finally
            {
                File.Delete(file);
            }
        }
    }
}
