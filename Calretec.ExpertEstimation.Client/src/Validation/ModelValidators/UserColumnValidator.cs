/*
 * Validates a user column's name and reference, and ties each failure to the member it concerns.
 * Validate reads the column from the context and runs ValidateName, then ValidateReference,
 * yielding only the failures. Either method can also be called alone; each runs its uniqueness
 * check only when the context's object is an IUserColumn. Uniqueness is judged among columns of
 * the same type, which GetColumnsOfType picks from the columns provider.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using Calretec.ExpertEstimation.Client.Providers.CostSchedule;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums;
using Calretec.ExpertEstimation.ClientInfrastructure.Interfaces.ViewModels;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.ProjectProperties;
using Calretec.ExpertEstimation.ClientInfrastructure.Validation.ModelValidators;
using Resources = Calretec.ExpertEstimation.ClientInfrastructure.Properties.Resources;

namespace Calretec.ExpertEstimation.Client.Validation.ModelValidators
{
    /// <summary>
    /// Checks a user column (the object being validated, an IUserColumn) against the project's
    /// other user columns of the same type: a name and a reference are required and must be
    /// unique (a column may keep its own); a reference may not contain # or ~ nor start with a
    /// digit.
    /// </summary>
    public class UserColumnValidator : IUserColumnValidator
    {
        private readonly IUserColumnsProvider _userColumnsProvider;

        public UserColumnValidator(IUserColumnsProvider userColumnsProvider)
        {
            _userColumnsProvider = userColumnsProvider;
        }

        public ValidationResult ValidateName(string name, ValidationContext context)
        {
            if (string.IsNullOrWhiteSpace(name))
            {
                return new ValidationResult(Resources.NameRequiredError, new[] { nameof(IUserColumn.Name) });
            }

            // CheckForSameColumnName on each listed column decides whether there is a clash; it is
            // given this column's Id along with the name.
            if (context.ObjectInstance is IUserColumn column
                && GetColumnsOfType(column.Type).Any(i => i.CheckForSameColumnName(column.Id, name)))
            {
                return new ValidationResult(Resources.NameNotUniqueError, new[] { nameof(IUserColumn.Name) });
            }

            return ValidationResult.Success;
        }

        public ValidationResult ValidateReference(string reference, ValidationContext context)
        {
            var memberNames = new[] { nameof(IUserColumn.Reference) };

            if (string.IsNullOrWhiteSpace(reference))
            {
                return new ValidationResult(Resources.ReferenceRequiredError, memberNames);
            }

            // The checks run in a fixed order and the first failure is returned, so a reference
            // containing both # and ~ reports only the hash error.
            if (reference.Contains("#"))
            {
                return new ValidationResult(Resources.ReferenceContainsHashError, memberNames);
            }

            if (reference.Contains("~"))
            {
                return new ValidationResult(Resources.ReferenceContainsTilde, memberNames);
            }

            // Indexing works only because the earlier check already returned for null or empty
            // input; moving this check above it would throw. "1A" fails here, while "A1" passes.
            if (char.IsDigit(reference[0]))
            {
                return new ValidationResult(Resources.ReferenceStartsWithDigit, memberNames);
            }

            if (context.ObjectInstance is IUserColumn column
                && GetColumnsOfType(column.Type).Any(i => i.CheckForSameColumnReference(column.Id, reference)))
            {
                return new ValidationResult(Resources.ReferenceNotUniqueError, memberNames);
            }

            return ValidationResult.Success;
        }

        /// <summary>
        /// Runs the name and reference checks on the column being validated.
        /// </summary>
        public IEnumerable<ValidationResult> Validate(ValidationContext validationContext)
        {
            // Any other kind of object yields no results, so it passes.
            if (!(validationContext.ObjectInstance is IUserColumn column))
            {
                yield break;
            }

            var nameResult = ValidateName(column.Name, validationContext);
            // ValidationResult.Success is null, so this is a null comparison. Only failures are
            // yielded, and a column that fails both checks yields two results.
            if (nameResult != ValidationResult.Success)
            {
                yield return nameResult;
            }

            var referenceResult = ValidateReference(column.Reference, validationContext);
            if (referenceResult != ValidationResult.Success)
            {
                yield return referenceResult;
            }
        }

        private IEnumerable<UserColumnModel> GetColumnsOfType(UserColumnType type)
        {
            // Every type other than Resource falls back to the schedule columns.
            var columns = type == UserColumnType.Resource
                ? _userColumnsProvider.ResourceUserColumns
                : _userColumnsProvider.ScheduleUserColumns;

            // A null list from the provider counts as no columns, so the uniqueness checks then
            // pass.
            return columns ?? Enumerable.Empty<UserColumnModel>();
        }
    }
}
