using System.Collections.Generic;
using System.Linq;
using Caliburn.Micro;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Results;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Client.ViewModels.File.Projects.Create.Import
{
    /// <summary>
    /// Lists the features of an imported project that this version of Expert Estimation cannot
    /// import.
    /// </summary>
    public class FeatureWarningsViewModel : PopupViewModel
    {
        public delegate FeatureWarningsViewModel Factory(IEnumerable<string> warnings);

        public FeatureWarningsViewModel(IClientEventBroker clientEventBroker, ISecurityProvider securityProvider, IEnumerable<string> warnings)
            : base(clientEventBroker, securityProvider)
        {
            DisplayName = "Project Import";
            Heading = "The project uses features that this version of Expert Estimation cannot import:";
            Warnings = warnings?.Where(m => !string.IsNullOrWhiteSpace(m)).ToArray() ?? new string[0];
            IsReady = true;
        }

        public string Heading { get; }

        public IReadOnlyList<string> Warnings { get; }

        public IEnumerable<IResult> Ok()
        {
            CompletedSuccessfully = true;
            yield return Close.Screen(this);
        }
    }
}
