/*
 * Lists the resource fields a search can match on, each labelled by its Description attribute. The
 * last two members carry EnumValueNotUsed instead of a Description, so they have no label here.
 * The sixteen labelled values run from 0 to 15 in declared order.
 */
using System.ComponentModel;
using Calretec.ExpertEstimation.Attributes;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Enums.ResourceSearch
{
    public enum ResourceSearchFields
    {
        [Description("Name")]
        Name,
        [Description("Description")]
        Description,
        /// <summary>
        /// The doubled backslash is a C# escape, so the label reads Type\Category with a single
        /// backslash.
        /// </summary>
        [Description("Type\\Category")]
        ResourceType,
        [Description("Unit")]
        Unit,
        [Description("Resource State")]
        State,
        [Description("Base Rate")]
        BaseRate,
        [Description("Code")]
        Code,
        [Description("Source Project")]
        ProjectSourceProjectName,
        [Description("Currency")]
        CurrencyCode,
        [Description("Subcontractor/Supplier")]
        Supplier,
        [Description("Comparison Name")]
        ComparisonName,
        [Description("Tax Impost")]
        TaxImpost,
        [Description("Sell Rate")]
        SellRate,
        [Description("Resource Calculation")]
        CalculationTemplate,
        [Description("Base Rate Spreadsheet Named Reference")]
        BaseRateSpreadsheetNamedReference,
        [Description("Sell Rate Spreadsheet Named Reference")]
        SellRateSpreadsheetNamedReference,
        /// <summary>
        /// This member has no Description, so it has no label and takes value 16. Adding members
        /// above it would shift its value and HTML's.
        /// </summary>
        [EnumValueNotUsed] SpreadsheetNamedReference,
        /// <summary>
        /// The resource's formatted (HTML) text; not offered as a search field.
        /// </summary>
        [EnumValueNotUsed] HTML,
    }

}
