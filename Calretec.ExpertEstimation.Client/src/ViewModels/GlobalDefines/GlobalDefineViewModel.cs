using System;
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.GlobalDefines;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Client.ViewModels.GlobalDefines
{
    /// <summary>
    /// One global define of the project (a row of the global defines list); its columns are the
    /// GlobalDefineFields.
    /// </summary>
    public class GlobalDefineViewModel : PropertyChangedBaseEx, IIdentifiable
    {
        public GlobalDefineViewModel(GlobalDefineDataModel model)
        {
            Model = model ?? throw new ArgumentNullException(nameof(model));
        }

        public GlobalDefineDataModel Model { get; }

        public Guid Id => Model.Id;

        public string Name => Model.Name;

        public string Description => Model.Description;

        public string Reference => Model.Reference;

        public decimal Value => Model.Value;

        public string Category => Model.Category;
    }
}
