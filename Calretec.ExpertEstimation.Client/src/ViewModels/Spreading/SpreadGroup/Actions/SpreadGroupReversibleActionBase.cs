/*
 * Declares an abstract base for reversible spread group actions. It adds no behaviour of its own
 * and only marks derived actions with a minimum product edition of Project.
 */
using DevExpress.Xpf.Grid;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.FeatureToggling;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Actions;

namespace Calretec.ExpertEstimation.Client.ViewModels.Spreading.SpreadGroup.Actions
{
	[MinimumProductEdition(Editions.Project)]
	public abstract class SpreadGroupReversibleActionBase : GridIsEditingAwareReversibleActionBase
	{
		/// <summary>
		/// The parameter order differs from the base constructor, which takes securityProvider
		/// first.
		/// </summary>
		protected SpreadGroupReversibleActionBase(IProductEditionProvider productEditionProvider, ISecurityProvider securityProvider)
			: base(securityProvider, productEditionProvider)
		{
		}
	}
}
