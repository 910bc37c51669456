using System;

namespace Calretec.ExpertEstimation.Client.ViewModels.ResourceCalculationSheetPenaltyRates;

/// <summary>
/// View model representing a classification for penalty rates.
/// </summary>
public interface IPenaltyRateClassificationViewModel
{
    /// <summary>
    /// Gets or sets the unique identifier of the classification.
    /// </summary>
    Guid Id { get; set; }

    /// <summary>
    /// Gets or sets the name of the classification.
    /// </summary>
    string Name { get; set; }

    /// <summary>
    /// Gets or sets the description of the classification.
    /// </summary>
    string Description { get; set; }

    /// <summary>
    /// Gets or sets the factor associated with this classification.
    /// </summary>
    decimal Factor { get; set; }
}
