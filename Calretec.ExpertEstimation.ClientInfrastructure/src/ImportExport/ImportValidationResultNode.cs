/*
 * Extends the validation tree node with the raw import rows that produced it. Instances can only
 * be made through the three static factories, because the constructor is private.
 */
using FluentValidation.Results;
using System.Collections.Generic;
using System.Linq;

namespace Calretec.ExpertEstimation.ClientInfrastructure.ImportExport;

public class ImportValidationResultNode : ValidationResultNode
{
    private ImportValidationResultNode(string name, ValidationResult result = null, string[][] dataRows = null)
        : base(name, result ?? new ValidationResult())
    {
        DataRows = dataRows;
    }

    /// <summary>
    /// This may be null when no rows were given. The array is stored exactly as passed.
    /// </summary>
    public readonly string[][] DataRows;

    public static ImportValidationResultNode Error(string name, string errorMessage, string[][] dataRows = null)
    {
        // The node name also serves as the property name of the single failure.
        var validationResult = new ValidationResult(new[] { new ValidationFailure(name, errorMessage) });
        return new ImportValidationResultNode(name, validationResult, dataRows);
    }

    public static ImportValidationResultNode FromValidationResult(string name, ValidationResult result, string[][] dataRows = null)
    {
        return new ImportValidationResultNode(name, result, dataRows);
    }

    public static ImportValidationResultNode FromValidationFailures(string name, IEnumerable<ValidationFailure> failures, string[][] dataRows = null)
    {
        // A null sequence gives an empty result, so the node counts as valid.
        var validationResult = new ValidationResult(failures ?? Enumerable.Empty<ValidationFailure>());
        return new ImportValidationResultNode(name, validationResult, dataRows);
    }
}
