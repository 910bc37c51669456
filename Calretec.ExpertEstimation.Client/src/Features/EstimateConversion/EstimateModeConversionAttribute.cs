using System;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Client.Features.EstimateConversion;

/// <summary>
/// Attribute to identify Estimate Mode Conversion types where given a first and second estimate mode, and the system can handle the conversion
/// </summary>
[AttributeUsage(AttributeTargets.Class)]
public sealed class EstimateModeConversionAttribute : Attribute
{
    public EstimateModeConversionAttribute(CostEstimateCalculationMode fromMode, CostEstimateCalculationMode toMode)
    {
        // This check runs when the attribute is instantiated through reflection, not at compile
        // time, so an equal pair fails only when the attribute is read.
        if (fromMode == toMode)
        {
            throw new ArgumentException($"Conversion Strategies can only be between two different Estimate modes.");
        }
        FromMode = fromMode;
        ToMode = toMode;
    }

    public CostEstimateCalculationMode FromMode { get; private set; }
    public CostEstimateCalculationMode ToMode { get; private set; }
}
