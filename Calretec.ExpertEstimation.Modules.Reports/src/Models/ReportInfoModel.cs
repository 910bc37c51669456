/*
 * Holds the settings shared by one report run: report, project and company names, the report and
 * tender numbers, an optional header image, the print date and date format, integer rounding
 * settings for quantities, rates, totals and percentages, a zero-value replacement string with
 * per-kind substitution flags, and switches for project errors, warnings, alternating backgrounds
 * and showing the tender number.
 */
using System;

namespace Calretec.ExpertEstimation.Modules.Reports.Models;

public class ReportInfoModel
{
    /// <summary>
    /// CurrentLineNumber starts at 1 rather than the int default of 0, so a new instance begins
    /// numbering at 1; it stays settable so callers can move it on.
    /// </summary>
    public ReportInfoModel()
    {
        CurrentLineNumber = 1;
    }

    public string ReportName { get; set; }

    public string ProjectName { get; set; }

    public string ProjectNameForReporting { get; set; }

    public string CompanyName { get; set; }

    public string ReportNumber { get; set; }

    public string ProjectTenderNumber { get; set; }


    public string ZeroValueReplacement { get; set; }

    public string DateFormat { get; set; }

    public string OtherResourceTypeTitle { get; set; }

    public DateTimeOffset PrintDate { get; set; }

    public byte[] HeaderImage { get; set; }

    public int RoundingQuantity { get; set; }
    public int RoundingRate { get; set; }
    public int RoundingTotal { get; set; }
    public int RoundingPercentage { get; set; }
    public int CurrentLineNumber { get; set; }

    public bool HasProjectErrors { get; set; }
    public bool HasProjectWarnings { get; set; }
    public bool UseAlternatingBackground { get; set; }
    public bool SubstituteZeroQuantityValues { get; set; }
    public bool SubstituteZeroRateValues { get; set; }
    public bool SubstituteZeroTotalValues { get; set; }
    public bool SubstituteZeroPercentageValues { get; set; }
    public bool ShowTenderNumber { get; set; }
}
