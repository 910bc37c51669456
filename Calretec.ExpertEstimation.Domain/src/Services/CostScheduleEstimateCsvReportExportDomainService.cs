/*
 * Turns a cost schedule estimate report into CSV bytes, in one of two layouts chosen by the
 * request. ExportReportAsCsv picks the layout, has a report reader flatten the selected schedule
 * lines into row models, and hands those rows to WriteStream. The readers walk each schedule line
 * depth-first: a row for the line, rows for the lines of its group resource, then its own cost
 * estimate lines, recursing into nested group resources up to a configured depth. Group lines have
 * their quantity and totals scaled by the parent-to-base quantity ratio. WriteStream writes a
 * hand-built header row and then one positional record per row model through CreateRecordObject,
 * so the header order and the record order have to be kept in step by hand.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Dynamic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using CsvHelper;
using CsvHelper.Configuration;
using Calretec.ExpertEstimation.Dtos;
using Calretec.ExpertEstimation.Dtos.Reports;
using Calretec.ExpertEstimation.Dtos.Reports.Query;
using Calretec.ExpertEstimation.Dtos.Reports.Resources;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Exceptions;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.WebServices.Shared;

namespace Calretec.ExpertEstimation.Domain.Services
{
  /// <summary>
  /// Holds no state besides the injected formula translator. Each export builds its own row list,
  /// resource lookup and memory stream.
  /// </summary>
  public class CostScheduleEstimateCsvReportExportDomainService : DomainService, ICostScheduleEstimateCsvReportExportDomainService
  {
    /// <summary>
    /// Used only by GetFormula, and only when the options ask for define values to be shown in
    /// formulas.
    /// </summary>
    private readonly IFormulaTranslatorDomainService _formulaTranslatorDomainService;

    public CostScheduleEstimateCsvReportExportDomainService(IFormulaTranslatorDomainService formulaTranslatorDomainService)
    {
      _formulaTranslatorDomainService = formulaTranslatorDomainService;
    }

    /// <summary>
    /// Both branches take the same steps. They differ only in the row model, the class map and
    /// whether the group resource header block is written. The unit columns come from the options'
    /// selected units, not from the rows, so a selected unit that no row uses still gets a column
    /// of empty cells.
    /// </summary>
    public ExportCostScheduleEstimateReportAsCsvResponse ExportReportAsCsv(RequestBase<ExportCostScheduleEstimateReportAsCsvRequest> request)
    {
      var dto = request.Request.CostEstimatesReport;
      var options = request.Request.CostEstimateReportOptions;
      var response = new ExportCostScheduleEstimateReportAsCsvResponse();

      // Only an explicit false selects the inclusive layout, where group resource lines sit in the
      // same columns as ordinary cost estimate lines. Otherwise group resource lines get their own
      // block of prefixed columns.
      if (request.Request.ExportGroupResourceLinesAsSeparateColumns == false)
      {
        var model = ExportGroupResourceInclusiveReport(dto, options);
        // User-defined columns are taken from the keys of the first row only. Cost estimate rows
        // copy their schedule row's values, but a later schedule line's values are written only
        // under keys that the first row has. With no rows at all, no user columns are written.
        var row = model.FirstOrDefault();
        // A null unit list yields no unit columns in the header or in any record.
        var units = options?.SelectedUnits?.ToArray() ?? Array.Empty<string>();
        var userColumns = row?.UserDefinedColumnValues?.Keys.ToArray() ?? Array.Empty<string>();
        response.ReportData = WriteStream(
          options,
          units,
          userColumns,
          model,
          new GroupResourceInclusiveCostEstimateCsvRowModelClassMap(options));
      }
      else
      {
        // Same steps as the inclusive branch, with the separated row model.
        // groupResourcesSeparated makes WriteHeaders add the group resource block that
        // CreateRecordObject fills for these rows.
        var model = ExportGroupResourceSeparatedReport(dto, options);
        var row = model.FirstOrDefault();
        var units = options?.SelectedUnits?.ToArray() ?? Array.Empty<string>();
        var userColumns = row?.UserDefinedColumnValues?.Keys.ToArray() ?? Array.Empty<string>();
        response.ReportData = WriteStream(
          options,
          units,
          userColumns,
          model,
          new GroupResourceSeparatedCostEstimateCsvRowModelClassMap(options),
          groupResourcesSeparated: true);
      }

      return response;
    }

    #region Private Csv Methods

    /// <summary>
    /// Produces the whole CSV in memory: one header row, then one record per row model in the order
    /// the readers added them. Fields are written one at a time by position, so the count and order
    /// of headers must match the count and order of the values CreateRecordObject adds. A mismatch
    /// shifts every later cell of the row without any error being raised.
    /// </summary>
    private byte[] WriteStream(
      CostEstimateReportOptionDto options, 
      string[] units, 
      string[] userColumns, 
      IEnumerable<CsvRowModelBase> model, 
      ClassMap classMap, 
      bool groupResourcesSeparated = false)
    {
      // The stream outlives both writers so that its bytes can be read after they are disposed.
      using (var ms = new MemoryStream())
      {
        // Encoding.UTF8 makes the StreamWriter emit a UTF-8 byte order mark at the start of the
        // output.
        using (var writer = new StreamWriter(ms, Encoding.UTF8))
        {
          // The invariant culture keeps the decimal separator a dot for values that CsvHelper
          // formats, whatever culture the server runs under.
          var configuration = new CsvConfiguration(CultureInfo.InvariantCulture)
            { HasHeaderRecord = true, TrimOptions = TrimOptions.Trim | TrimOptions.InsideQuotes, IgnoreBlankLines = false };
          using (var csvWriter = new CsvWriter(writer, configuration))
          {
            csvWriter.Context.RegisterClassMap(classMap);
            // The 'Other' resource column takes the options' custom title when it has
            // non-whitespace text, or else the enum member name. Both class maps apply the same
            // rule, so every place names that column alike.
            WriteHeaders(csvWriter, units, userColumns, options.OtherResourceTypeTitle.IsNotNullOrWhiteSpace() ? options.OtherResourceTypeTitle : ResourceType.Other.ToString(), groupResourcesSeparated);
            // Ends the header row. Without this call, the first record would carry on along the
            // header line.
            csvWriter.NextRecord();

            foreach (var row in model)
            {
              // Builds the row's values in header order, with the unit cells and user-column cells
              // already resolved.
              dynamic recordObject = CreateRecordObject(row, units, userColumns);
              
              // challenge with dynamic. it doesn't know how to use the SerializeMemberList
              IDictionary<string, object> records = recordObject;
              // Fields go out in the order in which the ExpandoObject enumerates its entries. The
              // output therefore relies on that order following the Add calls in
              // CreateRecordObject.
              foreach (var value in records)
              {
                // Null values become empty cells, such as the cost columns of a schedule row or
                // type totals for a line with no resource usage. Non-null values are formatted by
                // CsvHelper.
                csvWriter.WriteField(value.Value ?? string.Empty);
              }
              // Ends this record so that the next row model starts on a new line.
              csvWriter.NextRecord();
            }
          }
        }
        // Runs after the CSV writer and the stream writer are disposed, which flushes their
        // buffers into the MemoryStream. MemoryStream.ToArray still works once the stream is
        // closed. Reading the bytes inside the inner blocks could return a truncated file.
        return ms.ToArray();
      }
    }

    // Create an ExpandoObject with all defined properties and dictionaries that mimic csv columns
    private dynamic CreateRecordObject(CsvRowModelBase csvRowModel, string[] units, string[] userColumns)
    {
      // Builds the record in four stages that match WriteHeaders: scalar properties, unit totals,
      // the group resource block for separated rows, and finally user columns. Property names,
      // unit names and column names all share one dictionary. A unit or user column named like a
      // property or like another column makes Add throw ArgumentException.
      var record = new ExpandoObject();
      // Skips properties whose declared type is IDictionary<,> (UnitTotals,
      // UserDefinedColumnValues and GroupResourceUnitTotals), because they are expanded further
      // down into one entry per unit or column. The remaining properties give the 26 fixed
      // columns, and their order as returned by reflection has to match the 26 fixed headers.
      foreach (var prop in csvRowModel.GetType().GetProperties().Where(p => !p.PropertyType.IsGenericType || p.PropertyType.GetGenericTypeDefinition() != typeof(IDictionary<,>)).ToArray())
      {
        // A separated row's group resource fields follow its unit columns and are added below.
        if (csvRowModel is GroupResourceSeparatedCsvRowModel && prop.Name.StartsWith("GroupResource")) continue;
        ((IDictionary<string, object>)record).Add(prop.Name, prop.GetValue(csvRowModel));
      }

      // handle inclusive row
      var inclusiveRow = csvRowModel as GroupResourceInclusiveCsvRowModel;
      
      // For a separated row the cast yields null, so this block and the next one are skipped.
      // Inclusive rows built by this class always carry non-null dictionaries.
      if (inclusiveRow?.UnitTotals != null)
      {
        // Adds one entry per selected unit, in the selected order, so every row fills every unit
        // column. For example, a total of 4 for a unit writes "4", while a total of 0 writes an
        // empty cell.
        foreach (var unit in units)
        {
          ((IDictionary<string, object>)record).Add(unit, MakeZeroValueEmpty(inclusiveRow.UnitTotals.GetValueOrDefault(unit)));
        }
      }
      
      // Adds user values as stored. Unlike unit totals, they are not blanked when zero.
      if (inclusiveRow?.UserDefinedColumnValues != null)
      {
        foreach (var userColumn in userColumns)
        {
          ((IDictionary<string, object>)record).Add(userColumn, inclusiveRow.UserDefinedColumnValues.GetValueOrDefault(userColumn));
        }
      }

      // handle separated row
      var separatedRow = csvRowModel as GroupResourceSeparatedCsvRowModel;
      // Separated rows follow the header order: units, group resource fields, group resource
      // units, then user columns. Missing values become empty cells.
      if (separatedRow != null)
      {
        // Group resource rows leave UnitTotals unset, so the null-conditional falls back to zero
        // and these cells come out blank for them. Schedule rows and ordinary cost rows fill these
        // cells.
        foreach (var unit in units)
        {
          ((IDictionary<string, object>)record).Add(unit, MakeZeroValueEmpty(separatedRow.UnitTotals?.GetValueOrDefault(unit) ?? decimal.Zero));
        }
        // Picks up the scalar group resource properties that the first loop skipped. The type
        // filter keeps GroupResourceUnitTotals out, since it is expanded per unit just after.
        // These 17 values must stay in the order of the 17 group resource headers.
        foreach (var prop in separatedRow.GetType().GetProperties().Where(p => p.Name.StartsWith("GroupResource") && p.PropertyType != typeof(IDictionary<string, decimal>)).ToArray())
        {
          ((IDictionary<string, object>)record).Add(prop.Name, prop.GetValue(separatedRow));
        }
        // The prefix on these keys keeps them distinct from the plain unit entries above. Only
        // group resource rows set GroupResourceUnitTotals, so every other row gets blanks here.
        foreach (var unit in units)
        {
          ((IDictionary<string, object>)record).Add($"Group Resource {unit}", MakeZeroValueEmpty(separatedRow.GroupResourceUnitTotals?.GetValueOrDefault(unit) ?? decimal.Zero));
        }
        // A row without user values adds null for each column, and WriteStream writes that as an
        // empty cell.
        foreach (var userColumn in userColumns)
        {
          ((IDictionary<string, object>)record).Add(userColumn, separatedRow.UserDefinedColumnValues?.GetValueOrDefault(userColumn));
        }
      }

      return record;
    }

    /// <summary>
    /// Blanks zero totals so that unit columns show only the units in use. Other values use the
    /// invariant culture: 12.5m gives "12.5", while 0m and 0.00m both give an empty string, because
    /// decimal equality ignores scale.
    /// </summary>
    private string MakeZeroValueEmpty(decimal value)
    {
      return value != decimal.Zero ? value.ToString(CultureInfo.InvariantCulture) : string.Empty;
    }

    /// <summary>
    /// Writes the header row that fixes the column contract CreateRecordObject follows. Header
    /// names are not unique: 'Description', 'Quantity' and 'Unit' each appear twice, once for the
    /// schedule line and once for the cost estimate line, so consumers must read columns by
    /// position.
    /// </summary>
    private void WriteHeaders(CsvWriter csvWriter, string[] units, string[] userColumns, string otherResourceTypeTitle, bool groupResourcesSeparated)
    {
      // These 26 fixed headers pair one to one with the 26 scalar properties that
      // CreateRecordObject takes from either row model.
      csvWriter.WriteField("Sch Line Number");
      csvWriter.WriteField("Parent Line");
      csvWriter.WriteField("Item Number");
      csvWriter.WriteField("Description");
      csvWriter.WriteField("Quantity");
      csvWriter.WriteField("Unit");
      csvWriter.WriteField("Type");
      csvWriter.WriteField("Estimate Rate");
      csvWriter.WriteField("Estimate Total");
      csvWriter.WriteField("Parent Resource");
      csvWriter.WriteField("Line Number");
      csvWriter.WriteField("Description");
      csvWriter.WriteField("Formula");
      csvWriter.WriteField("Resource");
      csvWriter.WriteField("Unit");
      csvWriter.WriteField("Quantity");
      csvWriter.WriteField("Production");
      csvWriter.WriteField("Number");
      csvWriter.WriteField("Rate");
      csvWriter.WriteField("Labour");
      csvWriter.WriteField("Material");
      csvWriter.WriteField("Plant");
      csvWriter.WriteField("Subcontract");
      csvWriter.WriteField(otherResourceTypeTitle);
      csvWriter.WriteField("Total");
      csvWriter.WriteField("Tags");

      // Unit columns follow Tags, in the order of the selected units.
      foreach (var unit in units)
      {
        csvWriter.WriteField(unit);
      }

      // The group resource block repeats the cost estimate columns from Parent Resource to Tags
      // with a prefix, then adds one prefixed column per unit. It is written only for the
      // separated layout.
      if (groupResourcesSeparated)
      {
        csvWriter.WriteField("Group Resource Parent Resource");
        csvWriter.WriteField("Group Resource Line Number");
        csvWriter.WriteField("Group Resource Description");
        csvWriter.WriteField("Group Resource Formula");
        csvWriter.WriteField("Group Resource Resource");
        csvWriter.WriteField("Group Resource Unit");
        csvWriter.WriteField("Group Resource Quantity");
        csvWriter.WriteField("Group Resource Production");
        csvWriter.WriteField("Group Resource Number");
        csvWriter.WriteField("Group Resource Rate");
        csvWriter.WriteField("Group Resource Labour");
        csvWriter.WriteField("Group Resource Material");
        csvWriter.WriteField("Group Resource Plant");
        csvWriter.WriteField("Group Resource Subcontract");
        // The same title rule as the plain 'Other' column, with the prefix added.
        csvWriter.WriteField($"Group Resource {otherResourceTypeTitle}");
        csvWriter.WriteField("Group Resource Total");
        csvWriter.WriteField("Group Resource Tags");
        foreach (var unit in units)
        {
          csvWriter.WriteField($"Group Resource {unit}");
        }
      }

      // User columns always come last, after the unit columns and any group resource columns.
      foreach (var userColumn in userColumns)
      {
        csvWriter.WriteField(userColumn);
      }
    }

    /// <summary>
    /// An empty base so that WriteStream and CreateRecordObject can take either row model. The
    /// concrete type decides which record layout gets built.
    /// </summary>
    internal abstract class CsvRowModelBase
    {}

    /// <summary>
    /// One CSV row in the inclusive layout. A schedule row fills only the schedule fields, unit
    /// totals and user values. Each cost estimate row, whether it comes from the line itself or
    /// from a group resource, repeats the schedule fields and fills the cost estimate fields.
    /// </summary>
    internal class GroupResourceInclusiveCsvRowModel : CsvRowModelBase
    {
      public int? SchLineNumber { get; set; }
      public string ParentLine { get; set; }
      public string ItemNumber { get; set; }
      public string Description { get; set; }
      public decimal? Quantity { get; set; }
      public string Unit { get; set; }
      public string Type { get; set; }
      public decimal? EstimateRate { get; set; }
      public decimal? EstimateTotal { get; set; }
      /// <summary>
      /// On a schedule row this holds the line's own resource name. On cost estimate rows it holds
      /// the group resource the line came from, or an empty string for the schedule line's own
      /// lines.
      /// </summary>
      public string ParentResource { get; set; }
      public int? CostEstimateLineNumber { get; set; }
      public string CostEstimateDescription { get; set; }
      public string CostEstimateFormula { get; set; }
      public string CostEstimateResource { get; set; }
      public string CostEstimateUnit { get; set; }
      public decimal? CostEstimateQuantity { get; set; }
      public decimal? CostEstimateProduction { get; set; }
      public decimal? CostEstimateNumber { get; set; }
      public decimal? CostEstimateRate { get; set; }
      public decimal? CostEstimateLabour { get; set; }
      public decimal? CostEstimateMaterial { get; set; }
      public decimal? CostEstimatePlant { get; set; }
      public decimal? CostEstimateSubcontract { get; set; }
      /// <summary>
      /// Written under the 'Other' title taken from the options.
      /// </summary>
      public decimal? CostEstimateOther { get; set; }
      public decimal? CostEstimateTotal { get; set; }
      public string Tags { get; set; }

      #region Units

      /// <summary>
      /// Keyed by unit name, and limited by the readers to the options' selected units.
      /// </summary>
      public IDictionary<string, decimal> UnitTotals { get; set; }

      #endregion

      #region User Defined Fields

      /// <summary>
      /// Keyed by the column's display name, which the readers have already mapped from the column
      /// id.
      /// </summary>
      public IDictionary<string, string> UserDefinedColumnValues { get; set; }
      #endregion
    }

    /// <summary>
    /// One CSV row in the separated layout. Ordinary cost estimate lines fill the CostEstimate
    /// fields and UnitTotals. Group resource lines fill only the GroupResource fields and
    /// GroupResourceUnitTotals, leaving the other block empty.
    /// </summary>
    internal class GroupResourceSeparatedCsvRowModel : CsvRowModelBase
    {
      public int? SchLineNumber { get; set; }
      public string ParentLine { get; set; }
      public string ItemNumber { get; set; }
      public string Description { get; set; }
      public decimal? Quantity { get; set; }
      public string Unit { get; set; }
      public string Type { get; set; }
      public decimal? EstimateRate { get; set; }
      public decimal? EstimateTotal { get; set; }
      /// <summary>
      /// Set only on schedule rows. Cost estimate rows of this layout never assign it, so that cell
      /// stays empty for them.
      /// </summary>
      public string ParentResource { get; set; }
      public int? CostEstimateLineNumber { get; set; }
      public string CostEstimateDescription { get; set; }
      public string CostEstimateFormula { get; set; }
      public string CostEstimateResource { get; set; }
      public string CostEstimateUnit { get; set; }
      public decimal? CostEstimateQuantity { get; set; }
      public decimal? CostEstimateProduction { get; set; }
      public decimal? CostEstimateNumber { get; set; }
      public decimal? CostEstimateRate { get; set; }
      public decimal? CostEstimateLabour { get; set; }
      public decimal? CostEstimateMaterial { get; set; }
      public decimal? CostEstimatePlant { get; set; }
      public decimal? CostEstimateSubcontract { get; set; }
      public decimal? CostEstimateOther { get; set; }
      public decimal? CostEstimateTotal { get; set; }
      public string Tags { get; set; }

      #region Units

      public IDictionary<string, decimal> UnitTotals { get; set; }

      #endregion

      #region GroupResources

      /// <summary>
      /// The name of the group resource the line was expanded from. For nested groups this is the
      /// innermost group.
      /// </summary>
      public string GroupResourceParentResource { get; set; }
      public int? GroupResourceCostEstimateLineNumber { get; set; }
      public string GroupResourceCostEstimateDescription { get; set; }
      public string GroupResourceCostEstimateFormula { get; set; }
      public string GroupResourceCostEstimateResource { get; set; }
      public string GroupResourceCostEstimateUnit { get; set; }
      public decimal? GroupResourceCostEstimateQuantity { get; set; }
      public decimal? GroupResourceCostEstimateProduction { get; set; }
      public decimal? GroupResourceCostEstimateNumber { get; set; }
      public decimal? GroupResourceCostEstimateRate { get; set; }
      public decimal? GroupResourceCostEstimateLabour { get; set; }
      public decimal? GroupResourceCostEstimateMaterial { get; set; }
      public decimal? GroupResourceCostEstimatePlant { get; set; }
      public decimal? GroupResourceCostEstimateSubcontract { get; set; }
      public decimal? GroupResourceCostEstimateOther { get; set; }
      public decimal? GroupResourceCostEstimateTotal { get; set; }
      public string GroupResourceTags { get; set; }

      /// <summary>
      /// The unit totals of a group resource line, written under the 'Group Resource &lt;unit&gt;'
      /// columns.
      /// </summary>
      public IDictionary<string, decimal> GroupResourceUnitTotals { get; set; }
      #endregion

      #region User Defined Fields

      public IDictionary<string, string> UserDefinedColumnValues { get; set; }
      #endregion
    }

    private class GroupResourceInclusiveDynamicObjectModelMapClassMap : ClassMap<GroupResourceInclusiveCsvRowModel>
    {
      public GroupResourceInclusiveDynamicObjectModelMapClassMap()
      {
      }
    }

    private class GroupResourceSeparatedDynamicObjectModelMapClassMap : ClassMap<GroupResourceSeparatedCsvRowModel>
    {
      public GroupResourceSeparatedDynamicObjectModelMapClassMap()
      {
      }
    }

    /// <summary>
    /// Column names mirror WriteHeaders, including the duplicated 'Description', 'Quantity' and
    /// 'Unit' names for schedule and cost estimate fields.
    /// </summary>
    private class GroupResourceInclusiveCostEstimateCsvRowModelClassMap : ClassMap<GroupResourceInclusiveCsvRowModel>
    {
      public GroupResourceInclusiveCostEstimateCsvRowModelClassMap(CostEstimateReportOptionDto options)
      {
        Map(m => m.SchLineNumber).Name("Sch Line Number");
        Map(m => m.ParentLine).Name("Parent Line");
        Map(m => m.ItemNumber).Name("Item Number");
        Map(m => m.Description).Name("Description");
        Map(m => m.Quantity).Name("Quantity");
        Map(m => m.Unit).Name("Unit");
        Map(m => m.Type).Name("Type");
        Map(m => m.EstimateRate).Name("Estimate Rate");
        Map(m => m.EstimateTotal).Name("Estimate Total");
        Map(m => m.ParentResource).Name("Parent Resource");
        Map(m => m.CostEstimateLineNumber).Name("Line Number");
        Map(m => m.CostEstimateDescription).Name("Description");
        Map(m => m.CostEstimateFormula).Name("Formula");
        Map(m => m.CostEstimateResource).Name("Resource");
        Map(m => m.CostEstimateUnit).Name("Unit");
        Map(m => m.CostEstimateQuantity).Name("Quantity");
        Map(m => m.CostEstimateProduction).Name("Production");
        Map(m => m.CostEstimateNumber).Name("Number");
        Map(m => m.CostEstimateRate).Name("Rate");
        Map(m => m.CostEstimateLabour).Name("Labour");
        Map(m => m.CostEstimateMaterial).Name("Material");
        Map(m => m.CostEstimatePlant).Name("Plant");
        Map(m => m.CostEstimateSubcontract).Name("Subcontract");
        // The options' custom title when it has non-whitespace text, or else the enum member name.
        Map(m => m.CostEstimateOther).Name(options.OtherResourceTypeTitle.IsNotNullOrWhiteSpace() ? options.OtherResourceTypeTitle : ResourceType.Other.ToString());
        Map(m => m.CostEstimateTotal).Name("Total");
        Map(m => m.Tags).Name("Tags");
      }
    }

    /// <summary>
    /// Repeats the inclusive names for the shared fields, then gives each group resource field its
    /// prefixed header.
    /// </summary>
    private class GroupResourceSeparatedCostEstimateCsvRowModelClassMap : ClassMap<GroupResourceSeparatedCsvRowModel>
    {
      public GroupResourceSeparatedCostEstimateCsvRowModelClassMap(CostEstimateReportOptionDto options)
      {
        Map(m => m.SchLineNumber).Name("Sch Line Number");
        Map(m => m.ParentLine).Name("Parent Line");
        Map(m => m.ItemNumber).Name("Item Number");
        Map(m => m.Description).Name("Description");
        Map(m => m.Quantity).Name("Quantity");
        Map(m => m.Unit).Name("Unit");
        Map(m => m.Type).Name("Type");
        Map(m => m.EstimateRate).Name("Estimate Rate");
        Map(m => m.EstimateTotal).Name("Estimate Total");
        Map(m => m.ParentResource).Name("Parent Resource");
        Map(m => m.CostEstimateLineNumber).Name("Line Number");
        Map(m => m.CostEstimateDescription).Name("Description");
        Map(m => m.CostEstimateFormula).Name("Formula");
        Map(m => m.CostEstimateResource).Name("Resource");
        Map(m => m.CostEstimateUnit).Name("Unit");
        Map(m => m.CostEstimateQuantity).Name("Quantity");
        Map(m => m.CostEstimateProduction).Name("Production");
        Map(m => m.CostEstimateNumber).Name("Number");
        Map(m => m.CostEstimateRate).Name("Rate");
        Map(m => m.CostEstimateLabour).Name("Labour");
        Map(m => m.CostEstimateMaterial).Name("Material");
        Map(m => m.CostEstimatePlant).Name("Plant");
        Map(m => m.CostEstimateSubcontract).Name("Subcontract");
        Map(m => m.CostEstimateOther).Name(options.OtherResourceTypeTitle.IsNotNullOrWhiteSpace() ? options.OtherResourceTypeTitle : ResourceType.Other.ToString());
        Map(m => m.CostEstimateTotal).Name("Total");
        Map(m => m.Tags).Name("Tags");
        Map(m => m.GroupResourceParentResource).Name("Group Resource Parent Resource");
        Map(m => m.GroupResourceCostEstimateLineNumber).Name("Group Resource Line Number");
        Map(m => m.GroupResourceCostEstimateDescription).Name("Group Resource Description");
        Map(m => m.GroupResourceCostEstimateFormula).Name("Group Resource Formula");
        Map(m => m.GroupResourceCostEstimateResource).Name("Group Resource Resource");
        Map(m => m.GroupResourceCostEstimateUnit).Name("Group Resource Unit");
        Map(m => m.GroupResourceCostEstimateQuantity).Name("Group Resource Quantity");
        Map(m => m.GroupResourceCostEstimateProduction).Name("Group Resource Production");
        Map(m => m.GroupResourceCostEstimateNumber).Name("Group Resource Number");
        Map(m => m.GroupResourceCostEstimateRate).Name("Group Resource Rate");
        Map(m => m.GroupResourceCostEstimateLabour).Name("Group Resource Labour");
        Map(m => m.GroupResourceCostEstimateMaterial).Name("Group Resource Material");
        Map(m => m.GroupResourceCostEstimatePlant).Name("Group Resource Plant");
        Map(m => m.GroupResourceCostEstimateSubcontract).Name("Group Resource Subcontract");
        // Worked out once so that the prefixed title matches what WriteHeaders writes for the
        // group resource 'Other' column.
        var otherResourceTitle = options.OtherResourceTypeTitle.IsNotNullOrWhiteSpace() ? options.OtherResourceTypeTitle : ResourceType.Other.ToString();
        Map(m => m.GroupResourceCostEstimateOther).Name($"Group Resource {otherResourceTitle}");
        Map(m => m.GroupResourceCostEstimateTotal).Name("Group Resource Total");
        Map(m => m.GroupResourceTags).Name("Group Resource Tags");
      }
    }
    #endregion
    #region Private Report reader

    #region includes GroupResources

    /// <summary>
    /// Builds the inclusive rows. Only schedule lines listed in the options are used, in ascending
    /// line number, and ExportScheduleLine expands each of them into the shared list.
    /// </summary>
    private IEnumerable<GroupResourceInclusiveCsvRowModel> ExportGroupResourceInclusiveReport(CostEstimatesReportDto dto,
      CostEstimateReportOptionDto options)
    {
      var rows = new List<GroupResourceInclusiveCsvRowModel>();
      // Resources are looked up by name. Duplicate names make ToDictionary throw ArgumentException
      // before any row is built.
      var resourceLookup = dto.Resources.ToDictionary(i => i.ResourceName);

      dto.Items.Where(i => options.ScheduleLineNumbers.Contains(i.LineNumber)).OrderBy(i => i.LineNumber).ForEach(line =>
      {
        ExportScheduleLine(rows, line, resourceLookup, options);
      });

      return rows;
    }

    // used when user wants to export the Group Resources to seperate columns
    private IEnumerable<GroupResourceSeparatedCsvRowModel> ExportGroupResourceSeparatedReport(CostEstimatesReportDto dto, 
      CostEstimateReportOptionDto options)
    {
      // The same walk as the inclusive reader. Overload resolution on the row type routes every
      // call to the separated methods.
      var rows = new List<GroupResourceSeparatedCsvRowModel>();
      var resourceLookup = dto.Resources.ToDictionary(i => i.ResourceName);

      dto.Items.Where(i => options.ScheduleLineNumbers.Contains(i.LineNumber)).OrderBy(i => i.LineNumber).ForEach(line =>
      {
        ExportScheduleLine(rows, line, resourceLookup, options);
      });

      return rows;
    }

    // used when user wants to include the Group Resource lines in the one column
    private void ExportScheduleLine(
      List<GroupResourceInclusiveCsvRowModel> rows,
      CostScheduleItemReportDto line,
      Dictionary<string, ResourceForReportDto> resources, 
      CostEstimateReportOptionDto options)
    {
      // Adds one schedule row, then the lines of the line's group resource if it has one, then the
      // line's own cost estimate lines, each of which may recurse into its own group resource.
      // Only quantities for selected units are kept. With no resource usage the row gets an empty
      // dictionary, so blank unit cells are still written.
      var unitTotals = line?.ResourceUsage?.UnitQuantities
                         ?.Where(uq => options.SelectedUnits.Contains(uq.Key))
                         .ToDictionaryWithCapacity(k => k.Key, v => v.Value)
                       ?? new Dictionary<string, decimal>();
      // The report keys user values by column id. Here they are re-keyed by the column's display
      // name from the options, and ids that were not selected are dropped. For example, a value
      // stored under an id mapped to 'Zone' ends up under 'Zone'.
      var userDefinedFields = line?.UserDefinedColumnValues
                                ?.Where(uq => options.SelectedUserDefinedColumnsById.ContainsKey(uq.Key))
                                .ToDictionaryWithCapacity(k => options.SelectedUserDefinedColumnsById[k.Key], v => v.Value)
                              ?? new Dictionary<string, string>();
      var row = new GroupResourceInclusiveCsvRowModel
      {
        #region Schedule detail
        SchLineNumber = line.LineNumber,
        ParentLine = line.Path,
        ItemNumber = line.ItemNumber,
        Description = line.Description,
        Quantity = line.Quantity,
        Unit = line.Unit,
        Type = line.ItemType.ToDescription(),
        EstimateRate = line.EstimatedRate,
        EstimateTotal = line.EstimatedTotal,
        ParentResource = line.ResourceName,
        #endregion
        #region Units
        UnitTotals = unitTotals,
        #endregion
        #region User Defined Fields
        UserDefinedColumnValues = userDefinedFields
        #endregion
      };
      // The schedule row goes in before its cost lines, so each schedule line heads its own run of
      // rows.
      rows.Add(row);

      // Check if group resource
      if (!string.IsNullOrWhiteSpace(line.ResourceName) &&
          resources.TryGetValue(line.ResourceName, out var groupResource) && groupResource.IsGroupResource)
      {
        // Group expansion starts at depth 0, with the schedule quantity as the parent quantity. A
        // group with a base quantity of 10 on a line of quantity 50 therefore scales its lines by
        // 5. These rows come before the line's own cost estimate lines.
        ExportGroupResource(row, rows, groupResource, 0, line.Quantity, resources, options);
      }

      #region Get Cost Estimate lines
      GetCostEstimateLines(line.CostEstimateLines, options.DisplayType).ForEach(ce =>
      {
        // Direct cost estimate lines are not flagged as group lines, so their ratio stays 1. Their
        // own quantity passed as the parent quantity has no effect on that ratio.
        ExportCostEstimateLine(row, rows, ce, 0, ce.Quantity, null,  line.CostEstimateCalulationMode, resources, options);
      });
      #endregion
    }

    /// <summary>
    /// The separated-layout twin of the overload above. The row type passed down selects the
    /// separated ExportGroupResource and ExportCostEstimateLine overloads, which put group lines in
    /// the group resource columns.
    /// </summary>
    private void ExportScheduleLine(
      List<GroupResourceSeparatedCsvRowModel> rows,
      CostScheduleItemReportDto line,
      Dictionary<string, ResourceForReportDto> resources,
      CostEstimateReportOptionDto options)
    {
      var unitTotals = line?.ResourceUsage?.UnitQuantities
                         ?.Where(uq => options.SelectedUnits.Contains(uq.Key))
                         .ToDictionaryWithCapacity(k => k.Key, v => v.Value)
                       ?? new Dictionary<string, decimal>();
      var userDefinedFields = line?.UserDefinedColumnValues
                                ?.Where(uq => options.SelectedUserDefinedColumnsById.ContainsKey(uq.Key))
                                .ToDictionaryWithCapacity(k => options.SelectedUserDefinedColumnsById[k.Key], v => v.Value)
                              ?? new Dictionary<string, string>();
      var row = new GroupResourceSeparatedCsvRowModel
      {
        #region Schedule detail
        SchLineNumber = line.LineNumber,
        ParentLine = line.Path,
        ItemNumber = line.ItemNumber,
        Description = line.Description,
        Quantity = line.Quantity,
        Unit = line.Unit,
        Type = line.ItemType.ToDescription(),
        EstimateRate = line.EstimatedRate,
        EstimateTotal = line.EstimatedTotal,
        ParentResource = line.ResourceName,
        #endregion
        #region Units
        UnitTotals = unitTotals,
        #endregion
        #region User Defined Fields
        UserDefinedColumnValues = userDefinedFields
        #endregion
      };
      // Added first for the same reason as in the inclusive overload, so cost rows follow their
      // schedule row.
      rows.Add(row);

      // Check if group resource
      if (!string.IsNullOrWhiteSpace(line.ResourceName) &&
          resources.TryGetValue(line.ResourceName, out var groupResource) && groupResource.IsGroupResource)
      {
        // Starts group expansion at depth 0, with the schedule quantity as the parent quantity, as
        // in the inclusive overload.
        ExportGroupResource(row, rows, groupResource, 0, line.Quantity, resources, options);
      }

      #region Get Cost Estimate lines
      GetCostEstimateLines(line.CostEstimateLines, options.DisplayType).ForEach(ce =>
      {
        ExportCostEstimateLine(row, rows, ce, 0, ce.Quantity, null, line.CostEstimateCalulationMode, resources, options);
      });
      #endregion
    }

    /// <summary>
    /// Filters a list of lines by the display option and returns it as an array sorted by line
    /// number. All keeps every line, AllExceptExcluded drops excluded lines, Summary keeps only
    /// summary lines, and any other value keeps none. A null list makes Where throw
    /// ArgumentNullException.
    /// </summary>
    private IEnumerable<CostEstimateLineReportDto> GetCostEstimateLines(IEnumerable<CostEstimateLineReportDto> lines, CostEstimatesToShow options)
    {
      return lines
        .Where(ce =>
        {
          // user has chosen to export all lines
          if (options == CostEstimatesToShow.All) return true;

          // user has chosen to leave out excluded lines
          if (options == CostEstimatesToShow.AllExceptExcluded && !ce.IsExcluded) return true;

          // user has chosen to export summary lines
          if (options == CostEstimatesToShow.Summary && ce.IsSummaryLine) return true;

          // Reached for excluded lines under AllExceptExcluded, for non-summary lines under
          // Summary, and for any option not listed above.
          return false;
        })
        .OrderBy(i => i.LineNumber).ToArray();
    }

    // used when user wantd to include Group Resource in the one column
    private void ExportGroupResource(
      GroupResourceInclusiveCsvRowModel scheduleItemRow,
      List<GroupResourceInclusiveCsvRowModel> rows,
      ResourceForReportDto groupResource,
      int groupResourceDepth,
      decimal? parentQuantity,
      Dictionary<string, ResourceForReportDto> resources,
      CostEstimateReportOptionDto options)
    {
      // Expands a group resource's own lines, filtered and ordered like any other lines. Each line
      // is flagged as a group line under this group's name and scaled by parentQuantity over the
      // group's BaseQuantity. The group's calculation mode is used, not the schedule line's.
      GetCostEstimateLines(groupResource.CostEstimateLines, options.DisplayType).ForEach(ce =>
      {
        ExportCostEstimateLine(scheduleItemRow, rows, ce, groupResourceDepth, parentQuantity, groupResource.BaseQuantity,
          groupResource.CostEstimateCalulationMode, resources, options, true, groupResource.ResourceName);
      });
    }

    // used when user wanted to export group resources in seperate columns
    private void ExportGroupResource(
      GroupResourceSeparatedCsvRowModel scheduleItemRow,
      List<GroupResourceSeparatedCsvRowModel> rows,
      ResourceForReportDto groupResource,
      int groupResourceDepth,
      decimal? parentQuantity,
      Dictionary<string, ResourceForReportDto> resources,
      CostEstimateReportOptionDto options)
    {
      // The separated twin. The rows it produces fill the group resource columns.
      GetCostEstimateLines(groupResource.CostEstimateLines, options.DisplayType).ForEach(ce =>
      {
        ExportCostEstimateLine(scheduleItemRow, rows, ce, groupResourceDepth, parentQuantity, groupResource.BaseQuantity,
          groupResource.CostEstimateCalulationMode, resources, options, true, groupResource.ResourceName);
      });
    }

    // used when user wants to include Group Resource lines in one column
    private void ExportCostEstimateLine(GroupResourceInclusiveCsvRowModel scheduleItemRow, List<GroupResourceInclusiveCsvRowModel> rows,
      CostEstimateLineReportDto ce, int groupResourceDepth, decimal? parentQuantity, decimal? baseQuantity,
      CostEstimateCalculationMode costEstimateCalculationMode, 
      Dictionary<string, ResourceForReportDto> resources,
      CostEstimateReportOptionDto options,
      bool isGroupCostEstimate = false, string parentResourceName = "")
    {
      // Unit stays empty when the line names no resource or the name is missing from the lookup.
      // In that case resource stays null, so no nested expansion happens either.
      var unit = string.Empty;
      ResourceForReportDto resource = null;

      // Callers pass the schedule row built by ExportScheduleLine. This throws only when that
      // argument is null.
      if (scheduleItemRow == null)
      {
        throw new ExpertEstimationException("Error when exporting Cost Estimate line.");
      }
      // Taken as stored in the line's resource usage and filtered to the selected units. The
      // quantity ratio is not applied to these totals.
      var unitTotals = ce?.ResourceUsage?.UnitQuantities
                         ?.Where(uq => options.SelectedUnits.Contains(uq.Key))
                         .ToDictionaryWithCapacity(k => k.Key, v => v.Value)
                       ?? new Dictionary<string, decimal>();
      // Each cost row gets its own copy of the schedule row's user values, so a change to one
      // row's dictionary does not reach the others.
      var userDefinedColumns = new Dictionary<string, string>(scheduleItemRow.UserDefinedColumnValues 
                                                              ?? new Dictionary<string, string>());
      if (!string.IsNullOrWhiteSpace(ce.ResourceName) && resources.TryGetValue(ce.ResourceName, out resource))
      {
        unit = resource.Unit;
      }
      // The ratio of the parent quantity to the group's base quantity, with a missing value
      // counting as 1. For example, a parent of 50 and a base of 10 give 5, so a line quantity of
      // 2 and a total of 100 are written as 10 and 500. A base quantity of 0 makes the decimal
      // division throw DivideByZeroException.
      var scheduleToCostEstimateQuantityRatio = (decimal) 1;
      if (isGroupCostEstimate)
      {
        scheduleToCostEstimateQuantityRatio *= parentQuantity.GetValueOrDefault(1)/
                                               baseQuantity.GetValueOrDefault(1);
      }
      
      // Production is shown only in Production mode, and Number only in Production or Time mode;
      // other modes leave both empty. The rate is not scaled, while the quantity and every total
      // are multiplied by the ratio.
      var row = new GroupResourceInclusiveCsvRowModel
      {
        #region Schedule detail
        SchLineNumber = scheduleItemRow.SchLineNumber,
        ParentLine = scheduleItemRow.ParentLine,
        ItemNumber = scheduleItemRow.ItemNumber,
        Description = scheduleItemRow.Description,
        Quantity = scheduleItemRow.Quantity,
        Unit = scheduleItemRow.Unit,
        Type = scheduleItemRow.Type,
        EstimateRate = scheduleItemRow.EstimateRate,
        EstimateTotal = scheduleItemRow.EstimateTotal,
        ParentResource = parentResourceName,
        #endregion
        #region Cost Estimate
        CostEstimateLineNumber = ce.LineNumber,
        CostEstimateDescription = ce.Name,
        CostEstimateFormula = GetFormula(ce.Formula, ce.ReferencedDefines, options.ShowDefineValues),
        CostEstimateResource = ce.ResourceName,
        CostEstimateUnit = unit,
        CostEstimateQuantity = ce.Quantity * scheduleToCostEstimateQuantityRatio,
        CostEstimateProduction = costEstimateCalculationMode == CostEstimateCalculationMode.Production ? ce.Production : null,
        CostEstimateNumber = (costEstimateCalculationMode == CostEstimateCalculationMode.Production || costEstimateCalculationMode == CostEstimateCalculationMode.Time) ? ce.Number : null,
        CostEstimateRate = ce.ResourceRate,
        CostEstimateLabour = GetTypeTotal(ce, ResourceType.Labour) * scheduleToCostEstimateQuantityRatio,
        CostEstimateMaterial = GetTypeTotal(ce, ResourceType.Material) * scheduleToCostEstimateQuantityRatio,
        CostEstimatePlant = GetTypeTotal(ce, ResourceType.Plant) * scheduleToCostEstimateQuantityRatio,
        CostEstimateSubcontract = GetTypeTotal(ce, ResourceType.Subcontract) * scheduleToCostEstimateQuantityRatio,
        CostEstimateOther = GetTypeTotal(ce, ResourceType.Other) * scheduleToCostEstimateQuantityRatio,
        CostEstimateTotal = ce.Total * scheduleToCostEstimateQuantityRatio,
        Tags = ce.Tags,
        #endregion
        #region Units
        UnitTotals = unitTotals,
        #endregion
        #region User Defined Fields
        UserDefinedColumnValues = userDefinedColumns
        #endregion
      };
      // Added before any nested expansion, so a group line comes right before the lines it expands
      // to.
      rows.Add(row);

      // Is this itself a group resource?
      if (resource != null && resource.IsGroupResource)
      {
        // The schedule line's own group is expanded at depth 0 without a check. A group met on a
        // line at depth d is expanded only if d + 1 is within GroupResourceLevels, so with 0 no
        // group reached through a cost line is expanded. Because depth grows on each step, a group
        // that contains itself still stops at the limit.
        groupResourceDepth += 1;
        if (groupResourceDepth <= options.GroupResourceLevels)
        {
          // This line's scaled quantity becomes the nested group's parent quantity, so ratios
          // compound: a line scaled to 10 inside a nested group with a base of 5 scales that
          // group's lines by 2. The schedule row is passed on unchanged, so nested rows keep the
          // schedule fields.
          ExportGroupResource(scheduleItemRow, rows, resource, groupResourceDepth, ce.Quantity * scheduleToCostEstimateQuantityRatio, resources, options);
        }
      }
    }

    // used when user wants to include the group resource columns in seperate columns
    private void ExportCostEstimateLine(GroupResourceSeparatedCsvRowModel scheduleItemRow, List<GroupResourceSeparatedCsvRowModel> rows,
      CostEstimateLineReportDto ce, int groupResourceDepth, decimal? parentQuantity, decimal? baseQuantity,
      CostEstimateCalculationMode costEstimateCalculationMode,
      Dictionary<string, ResourceForReportDto> resources,
      CostEstimateReportOptionDto options,
      bool isGroupCostEstimate = false, string parentResourceName = "")
    {
      // The separated twin of the method above, with the same lookups, ratio and recursion. A
      // group line writes its values into the GroupResource fields and GroupResourceUnitTotals and
      // leaves the CostEstimate fields empty; an ordinary line does the reverse.
      var unit = string.Empty;
      ResourceForReportDto resource = null;

      // Throws only when the caller passes no schedule row.
      if (scheduleItemRow == null)
      {
        throw new ExpertEstimationException("Error when exporting Cost Estimate line.");
      }
      // Stored unscaled. They land in GroupResourceUnitTotals for group lines and in UnitTotals
      // otherwise.
      var unitTotals = ce?.ResourceUsage?.UnitQuantities
                         ?.Where(uq => options.SelectedUnits.Contains(uq.Key))
                         .ToDictionaryWithCapacity(k => k.Key, v => v.Value)
                       ?? new Dictionary<string, decimal>();
      // A separate copy per row, as in the inclusive overload.
      var userDefinedColumns = new Dictionary<string, string>(scheduleItemRow?.UserDefinedColumnValues ?? new Dictionary<string, string>());

      if (!string.IsNullOrWhiteSpace(ce.ResourceName) && resources.TryGetValue(ce.ResourceName, out resource))
      {
        unit = resource.Unit;
      }

      // Only group lines get a ratio other than 1. The same zero-base division rule applies.
      var scheduleToCostEstimateQuantityRatio = (decimal) 1;
      if (isGroupCostEstimate)
      {
        scheduleToCostEstimateQuantityRatio *= parentQuantity.GetValueOrDefault(1) / 
                                               baseQuantity.GetValueOrDefault(1);
      }

      // handle case where cost estimate line belongs to a group resource
      if (isGroupCostEstimate)
      {
        // Group lines record their group's name in GroupResourceParentResource. ParentResource
        // stays unset, so that cell is empty.
        var row = new GroupResourceSeparatedCsvRowModel
        {
          #region Schedule detail
          SchLineNumber = scheduleItemRow.SchLineNumber,
          ParentLine = scheduleItemRow.ParentLine,
          ItemNumber = scheduleItemRow.ItemNumber,
          Description = scheduleItemRow.Description,
          Quantity = scheduleItemRow.Quantity,
          Unit = scheduleItemRow.Unit,
          Type = scheduleItemRow.Type,
          EstimateRate = scheduleItemRow.EstimateRate,
          EstimateTotal = scheduleItemRow.EstimateTotal,
          GroupResourceParentResource = parentResourceName,
          #endregion
          #region Cost Estimate
          GroupResourceCostEstimateLineNumber = ce.LineNumber,
          GroupResourceCostEstimateDescription = ce.Name,
          GroupResourceCostEstimateFormula = GetFormula(ce.Formula, ce.ReferencedDefines, options.ShowDefineValues),
          GroupResourceCostEstimateResource = ce.ResourceName,
          GroupResourceCostEstimateUnit = unit,
          GroupResourceCostEstimateQuantity = ce.Quantity * scheduleToCostEstimateQuantityRatio,
          GroupResourceCostEstimateProduction = costEstimateCalculationMode == CostEstimateCalculationMode.Production ? ce.Production : null,
          GroupResourceCostEstimateNumber = (costEstimateCalculationMode == CostEstimateCalculationMode.Production || costEstimateCalculationMode == CostEstimateCalculationMode.Time) ? ce.Number : null,
          GroupResourceCostEstimateRate = ce.ResourceRate,
          GroupResourceCostEstimateLabour = GetTypeTotal(ce, ResourceType.Labour) * scheduleToCostEstimateQuantityRatio,
          GroupResourceCostEstimateMaterial = GetTypeTotal(ce, ResourceType.Material) * scheduleToCostEstimateQuantityRatio,
          GroupResourceCostEstimatePlant = GetTypeTotal(ce, ResourceType.Plant) * scheduleToCostEstimateQuantityRatio,
          GroupResourceCostEstimateSubcontract = GetTypeTotal(ce, ResourceType.Subcontract) * scheduleToCostEstimateQuantityRatio,
          GroupResourceCostEstimateOther = GetTypeTotal(ce, ResourceType.Other) * scheduleToCostEstimateQuantityRatio,
          GroupResourceCostEstimateTotal = ce.Total * scheduleToCostEstimateQuantityRatio,
          GroupResourceTags = ce.Tags,
          #endregion
          #region Units
          GroupResourceUnitTotals = unitTotals,
          #endregion
          #region User Defined Fields
          UserDefinedColumnValues = userDefinedColumns
          #endregion
        };
        rows.Add(row);
      }
      else
      {
        // Ordinary lines leave both parent resource fields unset and use the plain unit columns.
        // The ratio here is always 1, because this branch runs only for lines that are not group
        // lines.
        var row = new GroupResourceSeparatedCsvRowModel
        {
          #region Schedule detail
          SchLineNumber = scheduleItemRow.SchLineNumber,
          ParentLine = scheduleItemRow.ParentLine,
          ItemNumber = scheduleItemRow.ItemNumber,
          Description = scheduleItemRow.Description,
          Quantity = scheduleItemRow.Quantity,
          Unit = scheduleItemRow.Unit,
          Type = scheduleItemRow.Type,
          EstimateRate = scheduleItemRow.EstimateRate,
          EstimateTotal = scheduleItemRow.EstimateTotal,
          #endregion
          #region Cost Estimate
          CostEstimateLineNumber = ce.LineNumber,
          CostEstimateDescription = ce.Name,
          CostEstimateFormula = GetFormula(ce.Formula, ce.ReferencedDefines, options.ShowDefineValues),
          CostEstimateResource = ce.ResourceName,
          CostEstimateUnit = unit,
          CostEstimateQuantity = ce.Quantity * scheduleToCostEstimateQuantityRatio,
          CostEstimateProduction = costEstimateCalculationMode == CostEstimateCalculationMode.Production ? ce.Production : null,
          CostEstimateNumber = (costEstimateCalculationMode == CostEstimateCalculationMode.Production || costEstimateCalculationMode == CostEstimateCalculationMode.Time) ? ce.Number : null,
          CostEstimateRate = ce.ResourceRate,
          CostEstimateLabour = GetTypeTotal(ce, ResourceType.Labour) * scheduleToCostEstimateQuantityRatio,
          CostEstimateMaterial = GetTypeTotal(ce, ResourceType.Material) * scheduleToCostEstimateQuantityRatio,
          CostEstimatePlant = GetTypeTotal(ce, ResourceType.Plant) * scheduleToCostEstimateQuantityRatio,
          CostEstimateSubcontract = GetTypeTotal(ce, ResourceType.Subcontract) * scheduleToCostEstimateQuantityRatio,
          CostEstimateOther = GetTypeTotal(ce, ResourceType.Other) * scheduleToCostEstimateQuantityRatio,
          CostEstimateTotal = ce.Total* scheduleToCostEstimateQuantityRatio,
          Tags = ce.Tags,
          #endregion
          #region Units
          UnitTotals = unitTotals,
          #endregion
          #region User Defined Fields
          UserDefinedColumnValues = userDefinedColumns
          #endregion
        };
        rows.Add(row);
      }

      // Is this itself a group resource?
      if (resource != null && resource.IsGroupResource)
      {
        // The same depth rule as the inclusive overload: a nested group is expanded only while the
        // new depth is within GroupResourceLevels.
        groupResourceDepth += 1;
        if (groupResourceDepth <= options.GroupResourceLevels)
        {
          // The scaled quantity carries down as the parent quantity, so nested ratios compound as
          // in the inclusive overload.
          ExportGroupResource(scheduleItemRow, rows, resource, groupResourceDepth, ce.Quantity * scheduleToCostEstimateQuantityRatio, resources, options);
        }
      }
    }
    #endregion

    #region utility methods

    /// <summary>
    /// Yields null when the line or its resource usage is missing. That null stays null after
    /// multiplying by the ratio and is written as an empty cell.
    /// </summary>
    private decimal? GetTypeTotal(CostEstimateLineReportDto ce, ResourceType type)
    {
      return ce?.ResourceUsage?.ResourceTypeTotals.GetValueOrDefault(type);
    }

    private string GetFormula(string formula, Dictionary<string, ReferencedDefineDto> referencedDefines, bool showDefineValues)
    {
      // Passes the referenced defines to the translator under their report keys, each cast to
      // IReferenceDefine. With no referenced defines, the translator gets an empty dictionary.
      var translatorResources =
        referencedDefines?.ToDictionary(k => k.Key,
            v => (IReferenceDefine) v.Value)
        ?? new Dictionary<string, IReferenceDefine>();

      // When define values are not to be shown, the formula is returned exactly as stored and the
      // translator is not called.
      if (!showDefineValues) return formula;

      return _formulaTranslatorDomainService.InjectReferenceValues(formula, translatorResources);
    }
    #endregion
    #endregion
  }
}
