namespace Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.ProjectSummary;

using System;
using Calretec.ExpertEstimation.Calculations.Calculators;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Interfaces;

/// <summary>
///     Defines the <see cref="ProjectSummaryReportMarginModel" />.
/// </summary>
public sealed class ProjectSummaryReportMarginModel : IIdentifiable, IHaveAName
{
    /// <summary>
    ///     Initializes a new instance of the
    ///     <see cref="ProjectSummaryReportMarginModel" />
    ///     class.
    /// </summary>
    /// <param name="id">The id of the margin.</param>
    /// <param name="name">The name of the margin.</param>
    /// <param name="calculationType">The
    ///     <see cref="MarginCalculationType" />.
    /// </param>
    /// <param name="percentage">The percentage.</param>
    /// <param name="total">The total.</param>
    /// <param name="cvPercentage">The CV percentage.</param>
    /// <param name="dcPercentage">The DC percentage.</param>
    /// <param name="tcPercentage">The TC percentage.</param>
    public ProjectSummaryReportMarginModel(
        Guid id,
        string name,
        MarginCalculationType calculationType,
        decimal percentage,
        decimal total,
        decimal cvPercentage,
        decimal dcPercentage,
        decimal tcPercentage
    )
    {
        this.Id = id;
        this.Name = name;
        this.CalculationType = calculationType;
        // DisplayName is built once, here, from the name and the calculation type's description. A
        // later change to CalculationType through its setter does not change DisplayName.
        this.DisplayName = name + " " + calculationType.ToDescription();
        this.Percentage = percentage;
        this.Total = total;
        this.CvPercentage = cvPercentage;
        this.DcPercentage = dcPercentage;
        this.TcPercentage = tcPercentage;
    }

    /// <summary>
    ///     Gets the id of the margin.
    /// </summary>
    public Guid Id { get; }

    /// <summary>
    ///     Gets the name of the margin.
    /// </summary>
    public string Name { get; }

    /// <summary>
    ///     Gets or sets the calculation type of the margin.
    /// </summary>
    public MarginCalculationType CalculationType { get; set; }

    /// <summary>
    ///     Gets the name of the margin and add it's calculation
    ///     type.
    /// </summary>
    public string DisplayName { get; }

    /// <summary>
    ///     Gets the percentage of the margin.
    /// </summary>
    public decimal Percentage { get; }

    /// <summary>
    ///     Gets the total value of the margin.
    /// </summary>
    public decimal Total { get; }

    /// <summary>
    ///     Gets the project value percentage.
    /// </summary>
    public decimal CvPercentage { get; }

    /// <summary>
    ///     Gets the direct cost percentage.
    /// </summary>
    public decimal DcPercentage { get; }

    /// <summary>
    ///     Gets the total cost percentage.
    /// </summary>
    public decimal TcPercentage { get; }

    /// <summary>
    ///     Create a new instance of the
    ///     <see cref="ProjectSummaryReportMarginModel" />
    ///     based on the given
    ///     <see cref="IProjectMargin" />.
    /// </summary>
    /// <param name="projectMargin">The
    ///     <see cref="IProjectMargin" />.
    /// </param>
    /// <param name="marginTotal">The total of the calculated
    ///     margin.
    /// </param>
    /// <param name="projectTotal">The total of the project.</param>
    /// <param name="directTotal">The total of the direct costs.</param>
    /// <param name="estimatedTotal">The estimated total.</param>
    /// <returns>A instance of the
    ///     <see cref="ProjectSummaryReportMarginModel" />.
    /// </returns>
    public static ProjectSummaryReportMarginModel Create(
        IProjectMargin projectMargin,
        decimal marginTotal,
        decimal projectTotal,
        decimal directTotal,
        decimal estimatedTotal
    )
    {
        // All three ratios use the same margin amount as the numerator and differ only in the
        // base. CV is measured against the project total, DC against the direct costs and TC
        // against the estimated total. PercentageCalculator decides the scale and what a zero base
        // gives.
        var cvPercentage = PercentageCalculator.CalculatePercentage(marginTotal, projectTotal);
        var dcPercentage = PercentageCalculator.CalculatePercentage(marginTotal, directTotal);
        var tcPercentage = PercentageCalculator.CalculatePercentage(marginTotal, estimatedTotal);

        // Id, Name, CalculationType and Percentage come from the project margin. Total comes from
        // the marginTotal argument, so the shown amount is the one the caller calculated and not
        // anything the margin itself holds.
        return new ProjectSummaryReportMarginModel(
            projectMargin.Id,
            projectMargin.Name,
            projectMargin.CalculationType,
            projectMargin.Percentage,
            marginTotal,
            cvPercentage,
            dcPercentage,
            tcPercentage
        );
    }
}
