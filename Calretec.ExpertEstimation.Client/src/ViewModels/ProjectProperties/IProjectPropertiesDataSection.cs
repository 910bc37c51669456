/*
 * A project properties section with editable data: it takes a shared client data model, refreshes
 * from it, and reports its validity and editing state. The generic form adds a typed model.
 */
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.ProjectProperties;

namespace Calretec.ExpertEstimation.Client.ViewModels.ProjectProperties
{
    public interface IProjectPropertiesDataSection : IProjectPropertiesSection, IHaveLockScope
    {
        bool IsEditing { get; set; }

        bool IsValid();

        void SetModel(ProjectPropertiesClientDataModel model);

        void RefreshViewModelData();
    }

    public interface IProjectPropertiesDataSection<TClientDataModel>
        : IProjectPropertiesDataSection
    {
        TClientDataModel Model { get; }
    }
}
