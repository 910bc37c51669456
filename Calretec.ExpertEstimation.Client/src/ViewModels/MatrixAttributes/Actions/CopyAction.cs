/*
 * Binds the generic copy action to matrix attribute view models and their clipboard model, with no
 * logic of its own, so all copying behavior comes from CopyActionBase with these two type
 * arguments.
 */
namespace Calretec.ExpertEstimation.Client.ViewModels.MatrixAttributes.Actions
{
    using Features.CopyPaste;
    using Infrastructure.Actions;
    using Calretec.ExpertEstimation.Attributes;
    using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
    using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
    using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
    using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
    using Calretec.ExpertEstimation.ClipboardModel;
    using Calretec.ExpertEstimation.Security;
    using Calretec.ExpertEstimation.Security.Matrices.MatrixAttributes;

    /// <summary>
    /// These attributes tie the action to CopyMatrixAttributesPrivilege, to the first edit group of
    /// the editor ribbon tab with the value 3, and to one owner view identifier.
    /// </summary>
    [Privilege(typeof(CopyMatrixAttributesPrivilege))]
    [RibbonGroup(RibbonGroup.EditorTabEditGroup1, 3)]
    [RibbonOwnerViewId("95204DDE-37CC-4085-A7DF-38EA43E66514")]
    public class CopyAction : CopyActionBase<MatrixAttributeViewModel, MatrixAttributesClipboardModel>
    {
        /// <summary>
        /// Passes each dependency unchanged to the base constructor, and the clipboard context must
        /// use the same two type arguments as the class.
        /// </summary>
        public CopyAction(
            IClientEventBroker clientEventBroker,
            IClipboardContext<MatrixAttributeViewModel, MatrixAttributesClipboardModel> clipboardContext,
            ISecurityProvider securityProvider,
            IProductEditionProvider productEditionProvider)
            : base(clientEventBroker, clipboardContext, securityProvider, productEditionProvider)
        {
        }
    }
}
