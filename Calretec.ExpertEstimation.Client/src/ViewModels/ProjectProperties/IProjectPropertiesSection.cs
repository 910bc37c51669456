/*
 * Base contract for a project properties page that has lock scope and header text.
 */
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.Interfaces.ViewModels;

namespace Calretec.ExpertEstimation.Client.ViewModels.ProjectProperties
{
    public interface IProjectPropertiesSection : IHaveLockScope, IAmAChildPage
    {
        string SectionHeaderText { get; }
    }
}
