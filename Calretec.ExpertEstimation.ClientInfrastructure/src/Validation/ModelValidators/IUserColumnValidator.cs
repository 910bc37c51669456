/*
 * Validates a user column. Name and reference checks each return one ValidationResult, and
 * Validate returns a sequence of results for the validation context.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Validation.ModelValidators;

public interface IUserColumnValidator
{
    ValidationResult ValidateName(string name, ValidationContext context);
    ValidationResult ValidateReference(string reference, ValidationContext context);
    IEnumerable<ValidationResult> Validate(ValidationContext validationContext);
}
