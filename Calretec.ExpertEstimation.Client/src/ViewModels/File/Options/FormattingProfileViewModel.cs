/*
 * Wraps one display-options formatting profile model for binding, with Id and Name read straight
 * from the model on every access, so they always match it.
 */
using System;
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.Options;

namespace Calretec.ExpertEstimation.Client.ViewModels.File.Options
{
    /// <summary>
    /// One formatting profile of the display options, over its options model.
    /// </summary>
    public class FormattingProfileViewModel : PropertyChangedBaseEx
    {
        public FormattingProfileViewModel(DisplayOptionsFormattingProfileModel model)
        {
            // A null model is refused here, so Id and Name can read Model without checking for
            // null.
            Model = model ?? throw new ArgumentNullException(nameof(model));
        }

        public DisplayOptionsFormattingProfileModel Model { get; }

        public Guid Id => Model.Id;

        public string Name => Model.Name;
    }
}
