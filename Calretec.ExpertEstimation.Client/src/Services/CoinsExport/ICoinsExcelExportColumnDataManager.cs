/*
 * Each column manager contributes one export column. It adds the column to an IXlSheet, writes its
 * header cell, writes one value per exported row, and defines a named range in a spreadsheet
 * editor.
 */
using DevExpress.Export.Xl;
using DevExpress.Xpf.Spreadsheet;
using Calretec.ExpertEstimation.ImportExport.Coins;

namespace Calretec.ExpertEstimation.Client.Services.CoinsExport;

public interface ICoinsExcelExportColumnDataManager
{
  CoinsExportColumn Order { get; }
  void CreateColumn(IXlSheet sheet, CoinsExportContext context);
  void CreateColumnHeader(IXlRow row, CoinsExportContext context);
  void ExportRowValue(IXlRow row, CoinsExportModel model, CoinsExportRowModel rowModel);
  void CreateNamedRange(SpreadsheetControl editor, CoinsExportModel model);
}

/// <summary>
/// Implicit values run from 0 (LevelCode) to 12 (WBS), so inserting a member shifts every later
/// value.
/// </summary>
public enum CoinsExportColumn
{
  LevelCode,
  ItemCode,
  Description,
  Quantity,
  ItemUnit,
  GrossValue,
  ResourceCode,
  ResourceCategory,
  ResourceDescription,
  ResourceQuantity,
  ResourceUnit,
  ResourceRate,
  WBS
}
