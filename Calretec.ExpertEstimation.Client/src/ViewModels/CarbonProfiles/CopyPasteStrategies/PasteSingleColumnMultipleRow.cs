using System;
using Calretec.ExpertEstimation.Enums.Fields;

namespace Calretec.ExpertEstimation.Client.ViewModels.CarbonProfiles.CopyPasteStrategies;

/// <summary>
/// Reads which carbon profile field a pasted column is for. A column named after a
/// CarbonProfileField is that field; a factor's column is named by the factor's id ("Factors_"
/// and the id, or the id alone) and is the Factors field of that factor.
/// </summary>
public sealed class PasteSingleColumnMultipleRow
{
    private const string FactorColumnPrefix = "Factors_";

    public static CarbonProfileField GetFieldInformation(string columnName, out Guid? factorId)
    {
        factorId = null;

        var name = columnName ?? string.Empty;
        if (name.StartsWith(FactorColumnPrefix, StringComparison.Ordinal))
        {
            name = name.Substring(FactorColumnPrefix.Length);
        }

        if (Guid.TryParse(name, out var id))
        {
            factorId = id;
            return CarbonProfileField.Factors;
        }

        if (Enum.TryParse(columnName, out CarbonProfileField field))
        {
            return field;
        }

        throw new InvalidOperationException($"The column {columnName} is not a carbon profile field.");
    }
}
