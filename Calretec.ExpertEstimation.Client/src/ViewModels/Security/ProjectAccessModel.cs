using System;
using Caliburn.Micro;
using Calretec.ExpertEstimation.Client.ViewModels.File.Projects;

namespace Calretec.ExpertEstimation.Client.ViewModels.Security
{
    /// <summary>
    /// A protected project the user has to give the password of (e.g. a linked project).
    /// </summary>
    public class ProjectAccessModel : PropertyChangedBase
    {
        private string _password;

        public ProjectAccessModel(ProjectInfoDataModel projectInfo)
        {
            ProjectInfo = projectInfo ?? throw new ArgumentNullException(nameof(projectInfo));
        }

        public ProjectInfoDataModel ProjectInfo { get; }

        public string Password
        {
            get => _password;
            set
            {
                _password = value;
                NotifyOfPropertyChange();
            }
        }
    }
}
