/*
 * Wraps one code model for a code look-up list. Every property reads straight from the model, so
 * the item always shows the model's current values but raises no change notice of its own.
 */
using System;
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.Codes;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Client.ViewModels.CodeLookup
{
    /// <summary>
    /// One code offered in a code look-up, read from the code's model.
    /// </summary>
    public class CodeLookupItemViewModel : PropertyChangedBaseEx, IIdentifiable
    {
        public CodeLookupItemViewModel(CodeDataModel model)
        {
            // A null model is refused at once, since every property reads through it.
            Model = model ?? throw new ArgumentNullException(nameof(model));
        }

        public CodeDataModel Model { get; }

        public Guid Id => Model.Id;

        public Guid CodeSetId => Model.CodeSetId;

        public Guid ParentId => Model.ParentId;

        public string Name => Model.Name;

        public string Description => Model.Description;

        public CodeType CodeType => Model.CodeType;
    }
}
