/*
 * Represents one row of the bulk rename popup: a fixed resource id, a read-only current name and
 * an editable new name. The new name is validated through a DataAnnotations CustomValidation hook.
 * Validation rejects blank names and names already used by a different resource in the shared
 * cache. ResetName restores the new name given at construction.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.Models.Resources;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.Extensions;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;

namespace Calretec.ExpertEstimation.Client.ViewModels.Resources.BulkResourceRename
{
    public class ResourceRenameItemViewModel : ValidatedModelBase
    {
        private readonly string _initialNewName;
        private readonly IReadOnlyDictionary<Guid, ResourceModel> _allResourcesById;

        public ResourceRenameItemViewModel(Guid resourceId, string currentName, string newName,
            IReadOnlyDictionary<Guid, ResourceModel> allResourcesById)
        {
            ResourceId = resourceId;
            CurrentName = currentName;
            NewName = newName;
            // Kept apart from NewName so that ResetName can restore it after any number of edits.
            _initialNewName = newName;
            _allResourcesById = allResourcesById;
        }

        #region Properties - ResourceId & names
        public Guid ResourceId { get; }

        private string _currentName;
        public string CurrentName
        {
            get { return _currentName; }
            set
            {
                // Ordinal comparison, so a change in case alone still counts as a change and
                // notifies.
                if (string.Equals(_currentName, value, StringComparison.Ordinal))
                {
                    return;
                }
                _currentName = value;
                NotifyOfPropertyChange(() => CurrentName);
            }
        }

        private string _newName;
        [CustomValidation(typeof(ResourceRenameItemViewModel), "ValidateName")]
        public string NewName
        {
            get { return _newName; }
            set
            {
                if (string.Equals(_newName, value, StringComparison.Ordinal))
                {
                    return;
                }
                _newName = value;
                NotifyOfPropertyChange(() => NewName);
            }
        }

        public bool IsNewNameReadOnly => false;

        public bool IsCurrentNameReadOnly => true;
        #endregion

        /// <summary>
        /// Static entry point that the CustomValidation attribute calls. It casts ObjectInstance to
        /// this type and delegates to IsNewNameValid.
        /// </summary>
        public static ValidationResult ValidateName(string name, ValidationContext context)
        {
            return ((ResourceRenameItemViewModel)context.ObjectInstance).IsNewNameValid(name);
        }

        /// <summary>
        /// Reset the <see cref="NewName"/> back to its original value
        /// </summary>
        public void ResetName()
        {
            NewName = _initialNewName;
        }

        /// <summary>
        /// For example, renaming resource A to "Beam" while resource B is named "Beam" fails.
        /// Renaming A to its own current name finds A itself and succeeds. The comparison uses the
        /// invariant culture and is case-sensitive.
        /// </summary>
        public ValidationResult IsNewNameValid(string newName)
        {
            // Null/empty not allowed
            if (newName.IsNullOrWhiteSpace())
            {
                return new ValidationResult("Resource name cannot be blank.");
            }
            // Duplicate not allowed
            ResourceModel duplicate = _allResourcesById.Values.FirstOrDefault(r =>
                string.Equals(r.Name, newName, StringComparison.InvariantCulture));
            // If there is a matching name, and it's not the one we're currently trying to rename
            if (duplicate != null && duplicate.Id != ResourceId)
            {
                return new ValidationResult($"The name {newName} is currently in use by another Resource.");
            }
            return ValidationResult.Success;
        }

        #region Factory
        public delegate ResourceRenameItemViewModel Factory(Guid resourceId,
            string currentName, string newName,
            IDictionary<Guid, ResourceModel> allResourcesById);
        #endregion
    }
}
