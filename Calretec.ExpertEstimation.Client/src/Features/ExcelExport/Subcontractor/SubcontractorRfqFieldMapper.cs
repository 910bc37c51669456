using System.Collections.Generic;
using Calretec.ExpertEstimation.Client.ViewModels.CopyPaste;
using Calretec.ExpertEstimation.Client.ViewModels.SubcontractorComparison.SubcontractorDetails;
using Calretec.ExpertEstimation.ClientInfrastructure.Helpers;

namespace Calretec.ExpertEstimation.Client.Features.ExcelExport.Subcontractor;

/// <summary>
/// Pure field-level logic for converting a <see cref="RowPasteModel"/> (as produced by
/// the RFQ import) into the typed fields of a
/// <see cref="SubcontractorDetailsItemViewModel"/>.
/// </summary>
public static class SubcontractorRfqFieldMapper
{
    /// <summary>
    /// Validates the numeric fields of a paste row.
    /// </summary>
    /// <param name="row">The paste row to validate (may contain empty cells).</param>
    /// <param name="errors">Receives any validation error messages.</param>
    public static void ValidateFields(RowPasteModel row, IList<string> errors)
    {
        // A null row records no errors.
        if (row is null)
            return;

        var quotedRateCell = row.FindCell("QuotedRate");
        var quotedTotalCell = row.FindCell("QuotedTotal");

        var hasQuotedRate = quotedRateCell is not null && !string.IsNullOrWhiteSpace(quotedRateCell.Data);
        var hasQuotedTotal = quotedTotalCell is not null && !string.IsNullOrWhiteSpace(quotedTotalCell.Data);

        // At most one rate or total error is reported per row, checked in this order: both
        // missing, then a non-numeric rate, then a non-numeric total. An invalid total goes
        // unreported while the rate is also invalid.
        if (!hasQuotedRate && !hasQuotedTotal)
        {
            errors.Add("You must specify either Quoted Rate or Quoted Total.");
        }
        else if (hasQuotedRate && !AssignmentInspector.CanConvertStringToDecimal(quotedRateCell!.Data, out _))
        {
            errors.Add("Quoted Rate must be numeric.");
        }
        else if (hasQuotedTotal && !AssignmentInspector.CanConvertStringToDecimal(quotedTotalCell!.Data, out _))
        {
            errors.Add("Quoted Total must be numeric.");
        }

        ValidateQuantityCell(row, errors, "Quantity", "Quantity must be numeric.");
        ValidateQuantityCell(row, errors, "EstimatedQuantity", "Estimated Quantity must be numeric.");

        var commentsText = row.FindCell("Comments")?.Data?.Trim();
        // The 1000-character limit is measured after trimming, matching the truncation in
        // ApplyFields.
        if (commentsText is not null && commentsText.Length > SubcontractorDetailsItemViewModel.CommentsMaxLength)
        {
            errors.Add("Comments cannot exceed 1000 characters.");
        }
    }

    private static void ValidateQuantityCell(RowPasteModel row, IList<string> errors, string cellName, string errorMessage)
    {
        var cell = row.FindCell(cellName);
        // Quantity cells are optional; a blank or absent cell adds no error.
        if (cell is null || string.IsNullOrWhiteSpace(cell.Data))
            return;

        if (!AssignmentInspector.CanConvertStringToDecimal(cell.Data?.Trim(), out _))
            errors.Add(errorMessage);
    }

    /// <summary>
    /// Applies a paste row's values to the corresponding <see cref="SubcontractorDetailsItemViewModel"/>.
    /// Only sets properties when the cell value is non-blank, so edit mode is not accidentally
    /// triggered by unchanged fields.
    /// </summary>
    public static void ApplyFields(RowPasteModel row, SubcontractorDetailsItemViewModel item)
    {
        // Quoted Rate takes precedence. Quoted Total is applied only when the rate cell is missing
        // or not numeric.
        if (AssignmentInspector.CanConvertStringToDecimal(row.FindCell("QuotedRate")?.Data?.Trim(), out var quotedRate))
        {
            item.QuotedRate = quotedRate;
        }
        else if (AssignmentInspector.CanConvertStringToDecimal(row.FindCell("QuotedTotal")?.Data?.Trim(), out decimal quotedTotal))
        {
            item.QuotedTotal = quotedTotal;
        }

        var quantityCell = row.FindCell("Quantity");
        if (quantityCell?.Data is not null && AssignmentInspector.CanConvertStringToDecimal(quantityCell.Data.Trim(), out decimal quantity))
        {
            // Only record as an override if it differs from the DB value.
            if (item.Quantity != quantity)
            {
                item.OverrideQuantity = quantity;
            }
        }

        var estimatedQuantityCell = row.FindCell("EstimatedQuantity");
        if (estimatedQuantityCell?.Data is not null && AssignmentInspector.CanConvertStringToDecimal(estimatedQuantityCell.Data.Trim(), out decimal estimatedQuantity))
        {
            // Estimated quantity is always stored as an override, even when it equals the current
            // value.
            item.OverrideEstimatedQuantity = estimatedQuantity;
        }

        var comments = row.FindCell("Comments")?.Data?.Trim();
        if (!string.IsNullOrWhiteSpace(comments))
        {
            // Comments longer than 1000 characters are cut to the first 1000 rather than rejected.
            item.Comments = comments.Length > SubcontractorDetailsItemViewModel.CommentsMaxLength ? comments.Substring(0, SubcontractorDetailsItemViewModel.CommentsMaxLength) : comments;
        }
    }
}
