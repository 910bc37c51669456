/*
 * Declares the copy action for matrices: a subclass of the generic copy action base, typed to
 * matrix view models and the matrices clipboard model, that adds only ribbon, owner view and
 * privilege metadata.
 */
using Calretec.ExpertEstimation.Attributes;
using Calretec.ExpertEstimation.Client.Features.CopyPaste;
using Calretec.ExpertEstimation.Client.Infrastructure.Actions;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.ClipboardModel;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.Security.Matrices.Matrices;

namespace Calretec.ExpertEstimation.Client.ViewModels.Matrices.Actions
{
    /// <summary>
    /// Places the action in the Info_Common ribbon group, ties it to the owner view with this
    /// identifier, and requires CopyMatricesPrivilege.
    /// </summary>
    [RibbonGroup(RibbonGroup.Info_Common, 1)]
    [RibbonOwnerViewId("176584AC-4CDD-4B6D-BA1A-A1FD78DBCC3C")]
    [Privilege(typeof(CopyMatricesPrivilege))]
    public class CopyAction : CopyActionBase<MatrixViewModel, MatricesClipboardModel>
    {
        /// <summary>
        /// Adds no logic; each dependency is passed unchanged to the base constructor, and the
        /// generic types require a clipboard context for this view model and clipboard model pair.
        /// </summary>
        public CopyAction(
            IClientEventBroker clientEventBroker,
            IClipboardContext<MatrixViewModel, MatricesClipboardModel> clipboardContext,
            ISecurityProvider securityProvider,
            IProductEditionProvider productEditionProvider)
            : base(clientEventBroker, clipboardContext, securityProvider, productEditionProvider)
        {
        }
    }
}
