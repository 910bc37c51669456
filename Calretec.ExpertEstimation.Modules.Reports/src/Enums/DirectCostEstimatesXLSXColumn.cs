/*
 * Names the columns used for direct cost estimates in XLSX form, from item number to a
 * user-defined column.
 */
namespace Calretec.ExpertEstimation.Modules.Reports.Enums;

public enum DirectCostEstimatesXLSXColumn
{
    ItemNumber,
    LineNumber,
    Description,
    Formula,
    Resource,
    Unit,
    Quantity,
    Production,
    Number,
    Rate,
    Labour,
    Material,
    Plant,
    Subcontract,
    Other,
    Total,
    UnitSummary,
    UserDefinedColumn
}
