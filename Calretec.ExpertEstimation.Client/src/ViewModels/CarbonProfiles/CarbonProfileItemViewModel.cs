/*
 * Wraps a carbon profile data model as one grid row. Each text property reads from the wrapped
 * model and writes straight through to it, then raises a change notification, so the model always
 * holds what the grid shows. GetCurrentValue maps a CarbonProfileField to the matching property,
 * which gives callers one way to read the current value of any field.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.CarbonProfiles;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.Enums.Fields;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Client.ViewModels.CarbonProfiles
{
    /// <summary>
    /// One row of the carbon profiles grid, over the profile's data model. Property names match
    /// CarbonProfileField, so updates and syncs find them by field name.
    /// </summary>
    public class CarbonProfileItemViewModel : ValidatedModelBase, IIdentifiable
    {
        public CarbonProfileItemViewModel(CarbonProfileDataModel model)
        {
            // A null model is refused here, so every property below can read Model without a null
            // check.
            Model = model ?? throw new ArgumentNullException(nameof(model));
        }

        public CarbonProfileDataModel Model { get; }

        /// <summary>
        /// Id is read from the model on each access, so the row's identity is always the model's.
        /// </summary>
        public Guid Id => Model.Id;

        public string Name
        {
            get => Model.Name;
            // The setter writes the model before notifying, so a view that re-reads on the
            // notification sees the new value. Description, Unit, Category and Notes follow the
            // same order.
            set { Model.Name = value; NotifyOfPropertyChange(); }
        }

        public string Description
        {
            get => Model.Description;
            set { Model.Description = value; NotifyOfPropertyChange(); }
        }

        public string Unit
        {
            get => Model.Unit;
            set { Model.Unit = value; NotifyOfPropertyChange(); }
        }

        public string Category
        {
            get => Model.Category;
            set { Model.Category = value; NotifyOfPropertyChange(); }
        }

        public string Notes
        {
            get => Model.Notes;
            set { Model.Notes = value; NotifyOfPropertyChange(); }
        }

        /// <summary>
        /// The profile's value per carbon factor id.
        /// </summary>
        public IDictionary<Guid, CarbonProfileFactorValueDataModel> Factors => Model.Factors;

        /// <summary>
        /// The value the item holds for one field, in the form UpdateCarbonProfileFieldRequestDto.SetField takes.
        /// </summary>
        public object GetCurrentValue(CarbonProfileField field)
        {
            switch (field)
            {
                case CarbonProfileField.Name:
                    return Name;
                case CarbonProfileField.Description:
                    return Description;
                case CarbonProfileField.Unit:
                    return Unit;
                case CarbonProfileField.Category:
                    return Category;
                case CarbonProfileField.Notes:
                    return Notes;
                case CarbonProfileField.Factors:
                    // Factors gives a new array of the dictionary's values, so later adds or
                    // removals in the dictionary do not change the returned array. With no factors
                    // it is an empty array.
                    return Factors.Values.ToArray();
                default:
                    // Any field without a case here throws instead of returning null.
                    throw new NotSupportedException($"{field} is not a single field of a carbon profile.");
            }
        }
    }
}
