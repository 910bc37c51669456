/*
 * Wraps a user column model for editing. Name, description and reference pass straight through to
 * the model, and each change raises notifications for the view. Validation runs through data
 * annotations: length limits on Name and Reference, plus custom checks and whole-object validation
 * that all delegate to an IUserColumnValidator. Because the annotation checks are static methods,
 * the validator is held in a static field.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.Enums;
using Calretec.ExpertEstimation.ClientInfrastructure.Interfaces.ViewModels;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.ProjectProperties;
using Calretec.ExpertEstimation.ClientInfrastructure.Validation.ModelValidators;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Calretec.ExpertEstimation.Client.ViewModels.UserColumns
{
    public class UserColumnViewModel : ValidatedModelBase, IValidatableObject, IUserColumn
    {
        /// <summary>
        /// Shared by all instances. Each constructor overwrites it, so static validation always
        /// uses the validator passed to the most recently created view model.
        /// </summary>
        private static IUserColumnValidator _validator;

        public UserColumnViewModel(IUserColumnValidator validator, UserColumnModel model)
        {
            _validator = validator;
            Model = model;
            // Copied once, so Type does not follow later changes to the model's column type.
            Type = model.UserColumnType;
        }

        public delegate UserColumnViewModel Factory(UserColumnModel model);

        public UserColumnModel Model { get; }

        public UserColumnType Type { get; }

        public Guid Id => Model.Id;

        /// <summary>
        /// Null passes StringLength, but an empty string fails MinimumLength 1, and so does
        /// anything longer than 25 characters.
        /// </summary>
        [StringLength(25, MinimumLength = 1)]
        [CustomValidation(typeof(UserColumnViewModel), nameof(ValidateName))]
        public string Name
        {
            get => Model.Name;
            set
            {
                // Ordinal comparison, so a change of letter case alone counts as a new value and
                // is written to the model.
                if (string.Equals(Name, value, StringComparison.Ordinal))
                {
                    return;
                }

                Model.Name = value;
                // The two display strings are read from the model, so they are notified along with
                // Name so that bound views re-read them.
                NotifyOfPropertyChange(nameof(UniqueDisplayColumnName));
                NotifyOfPropertyChange(nameof(PropertiesPaneString));
                NotifyOfPropertyChange(nameof(Name));
            }
        }

        public string Description
        {
            get => Model.Description;
            set
            {
                if (string.Equals(Description, value, StringComparison.Ordinal))
                {
                    return;
                }

                Model.Description = value;
                NotifyOfPropertyChange(nameof(Description));
            }
        }

        [StringLength(25, MinimumLength = 1)]
        [CustomValidation(typeof(UserColumnViewModel), nameof(ValidateReference))]
        public string Reference
        {
            get => Model.Reference;
            set
            {
                if (string.Equals(Reference, value, StringComparison.Ordinal))
                {
                    return;
                }

                Model.Reference = value;
                NotifyOfPropertyChange(nameof(PropertiesPaneString));
                NotifyOfPropertyChange(nameof(Reference));
            }
        }

        public string UniqueDisplayColumnName => Model.UniqueDisplayColumnName;

        public string PropertiesPaneString => Model.PropertiesPaneString;

        /// <summary>
        /// CustomValidation calls this with the Reference value being checked, and the result comes
        /// from the shared static validator.
        /// </summary>
        public static ValidationResult ValidateReference(string reference, ValidationContext context)
        {
            return _validator.ValidateReference(reference, context);
        }

        public static ValidationResult ValidateName(string name, ValidationContext context)
        {
            return _validator.ValidateName(name, context);
        }

        /// <summary>
        /// Object-level validation, also handed to the shared validator with only the context.
        /// </summary>
        public IEnumerable<ValidationResult> Validate(ValidationContext context)
        {
            return _validator.Validate(context);
        }
    }
}
