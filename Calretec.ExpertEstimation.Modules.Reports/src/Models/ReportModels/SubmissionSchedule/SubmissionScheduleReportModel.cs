/*
 * Gathers what a submission schedule report prints beyond the shared base fields: switches for
 * resource-type values, signature, witness, project total, sales-tax lines, terms and conditions
 * and a percentage column, plus a flag for an out-of-date spread; the item lines; project totals
 * by resource kind with their tax amounts and the project total with and without tax; and the
 * displayed unit, carbon factor and user-defined columns with their totals.
 */
using Calretec.ExpertEstimation.Interfaces;
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.SubmissionSchedule;
public class SubmissionScheduleReportModel : ExpertEstimationReportModel
{
    public bool ShowResourceTypeValues { get; set; }
    public bool ShowSignature { get; set; }
    public bool ShowWitness { get; set; }
    public bool ShowProjectTotal { get; set; }
    public bool ShowExcludeSalesTaxStatement { get; set; }
    public bool ShowSalesTaxTotals { get; set; }
    public bool ShowTermsAndConditions { get; set; }
    public bool IsSpreadOutOfDate { get; set; }
    public bool ShowPercentageCvColumn { get; set; }

    public IList<SubmissionScheduleItemReportModel> Items { get; set; }

    /// <summary>
    /// SalesTaxRate is nullable, so a schedule can carry no rate at all, which differs from a rate
    /// of zero.
    /// </summary>
    public decimal? SalesTaxRate { get; set; }
    public string SalesTaxName { get; set; }
    public bool SellTotalsExcludingTax { get; set; }
    public IEnumerable<decimal?> ResourceTypeProjectTotals { get; set; }
    public decimal? LabourTotal { get; set; }
    public decimal? LabourTaxTotal { get; set; }
    public decimal? MaterialTotal { get; set; }
    public decimal? MaterialTaxTotal { get; set; }
    public decimal? PlantTotal { get; set; }
    public decimal? PlantTaxTotal { get; set; }
    public decimal? SubcontractTotal { get; set; }
    public decimal? SubcontractTaxTotal { get; set; }
    public decimal? OtherTotal { get; set; }
    public decimal? OtherTaxTotal { get; set; }
    public decimal? ProjectTotalExcludingTax { get; set; }
    public decimal? ProjectTotalIncludingTax { get; set; }
    public decimal? ProjectTaxAmount { get; set; }
    public string TermsAndConditions { get; set; }
    public IEnumerable<string> ResourceTypeNames { get; set; }
    public IReadOnlyCollection<string> DisplayedUnitColumns { get; set; }
    /// <summary>
    /// Unit columns are plain names while factor columns are IHaveIdAndName entries; the per-line
    /// lookups on the item model take a unit string and a factor Guid respectively.
    /// </summary>
    public IReadOnlyCollection<IHaveIdAndName> DisplayedFactorColumns { get; set; }
    public IReadOnlyDictionary<string, decimal> UnitTotals { get; set; }
    public IReadOnlyDictionary<Guid, decimal> FactorTotals { get; set; }

    public bool UseUserDefinedPageBreaks { get; set; }
    public bool HideProvisionalSuffixFromProvisionalItemDescriptions { get; set; }

    public IReadOnlyCollection<string> UserDefinedColumns { get; set; }
}
