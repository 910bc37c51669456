/*
 * Declares a cost estimate ribbon action whose behaviour is entirely inherited from
 * CloneResourceActionBase; this subclass holds no state and overrides nothing. Its constructor
 * takes ten dependencies and forwards each one, in the same order, to the base constructor. The
 * two using static directives let the constructor name the nested types Factory and CloneFactory
 * without qualifying them.
 */
using Calretec.ExpertEstimation.Client.Infrastructure;
using Calretec.ExpertEstimation.Client.Providers;
using static Calretec.ExpertEstimation.Client.ViewModels.CostEstimates.Operations.UpdateCostEstimateLineOperation;
using Calretec.ExpertEstimation.Client.ViewModels.ResourceLookUp;
using static Calretec.ExpertEstimation.Client.ViewModels.Resources.CloneResourceViewModel;
using Calretec.ExpertEstimation.ClientInfrastructure.Dialogs;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.Client.HelperServices.CostEstimates;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Client.ViewModels.CostEstimates.Actions.Quotation
{
    /// <summary>
    /// Apart from the type name, these attributes are the only thing this subclass adds. The view
    /// id string is the same on every action in this folder. Index 6 sits beside
    /// EditResourceAction's 5 in the same COST_ESTIMATE_EDIT group.
    /// </summary>
    [RibbonOwnerViewId("648C0FDE-EC65-4F0A-BB40-6907D8C0E194")]
    [RibbonGroup(RibbonGroup.COST_ESTIMATE_EDIT, 6)]
    public class CloneResourceAction : CloneResourceActionBase
    {
        /// <summary>
        /// Arguments are matched to the base constructor by position, so any change to the base
        /// signature must be repeated here. Factory and CloneFactory resolve through the using
        /// static imports; if both imported types exposed a nested type with the same name, the
        /// bare name would be ambiguous and would not compile.
        /// </summary>
        public CloneResourceAction(IClientEventBroker clientEventBroker, IResourceProvider resourceProvider, IModalDialogProvider modalDialogProvider, 
            ISecurityProvider securityProvider, ICurrentProjectInformationProvider currentProjectInformationProvider, 
            CriteriaFactory<ResourceCategoryLookupItemViewModel> criteriaFactory, CloneFactory cloneResourceViewModelFactory,
            Factory updateOperationFactory, IProductEditionProvider productEditionProvider, ICostEstimateClientHelperService costEstimateClientHelperService) :
            base(clientEventBroker, resourceProvider, modalDialogProvider, securityProvider, currentProjectInformationProvider,
                criteriaFactory, cloneResourceViewModelFactory, updateOperationFactory, productEditionProvider, costEstimateClientHelperService)
        {
        }
    }
}
