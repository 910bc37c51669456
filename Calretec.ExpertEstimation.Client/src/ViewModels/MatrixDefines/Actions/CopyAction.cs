/*
 * Declares a copy command for matrix defines by closing the generic CopyActionBase over
 * MatrixDefineViewModel items and the MatrixDefinesClipboardModel clipboard payload, adding only
 * attribute metadata and a pass-through constructor.
 */
using Calretec.ExpertEstimation.Attributes;
using Calretec.ExpertEstimation.Client.Infrastructure.Actions;
using Calretec.ExpertEstimation.Client.Features.CopyPaste;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.ClipboardModel;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.Security.Matrices.MatrixDefines;

namespace Calretec.ExpertEstimation.Client.ViewModels.MatrixDefines.Actions
{
	/// <summary>
	/// Ties the action to CopyMatrixDefinesPrivilege, places it at position 3 in the copy-special
	/// ribbon group, and binds it to the owning view by GUID.
	/// </summary>
	[Privilege(typeof(CopyMatrixDefinesPrivilege))]
	[RibbonGroup(RibbonGroup.CopySpecialGroup, 3)]
	[RibbonOwnerViewId("A5F378B5-DDC6-4C19-B709-E7D21D9044E1")]
	public class CopyAction : CopyActionBase<MatrixDefineViewModel, MatrixDefinesClipboardModel>
	{
		/// <summary>
		/// Forwards all four dependencies to the base unchanged and adds no state.
		/// </summary>
		public CopyAction(IClientEventBroker clientEventBroker, IClipboardContext<MatrixDefineViewModel, MatrixDefinesClipboardModel> clipboardContext, ISecurityProvider securityProvider, IProductEditionProvider productEditionProvider)
			: base(clientEventBroker, clipboardContext, securityProvider, productEditionProvider)
		{
		}
	}
}
