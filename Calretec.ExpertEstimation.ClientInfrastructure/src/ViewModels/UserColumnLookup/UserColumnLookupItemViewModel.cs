using Calretec.ExpertEstimation.ClientInfrastructure.Models.ProjectProperties;

namespace Calretec.ExpertEstimation.ClientInfrastructure.ViewModels.UserColumnLookup
{
    /// <summary>
    /// A user-defined column offered by a lookup; it shows the column's current name and
    /// description.
    /// </summary>
    public class UserColumnLookupItemViewModel : PropertyChangedBaseEx
    {
        private readonly UserColumnModel _model;

        public UserColumnLookupItemViewModel(UserColumnModel model)
        {
            _model = model ?? throw new ArgumentNullException(nameof(model));
        }

        public Guid Id => _model.Id;

        public string Name => _model.Name;

        public string Description => _model.Description;

        public delegate UserColumnLookupItemViewModel Factory(UserColumnModel model);
    }
}
