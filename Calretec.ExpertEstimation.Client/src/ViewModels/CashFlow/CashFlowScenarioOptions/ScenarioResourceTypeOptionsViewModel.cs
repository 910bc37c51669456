/*
 * Holds one resource type and the cost delay set for it in the cash flow scenario options. Type is
 * set once by the constructor and DisplayName is derived from it, while CostDelay can be edited
 * and raises a change notification.
 */
using Castle.Core;
using Calretec.ExpertEstimation.Client.Models.CashFlowScenarios;
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.Extensions;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Client.ViewModels.CashFlow.CashFlowScenarioOptions
{
	public class ScenarioResourceTypeOptionsViewModel : PropertyChangedBaseEx
	{
		private int _costDelay;
		private ResourceType _type;

		public ScenarioResourceTypeOptionsViewModel( ResourceType type )
		{
			Type = type;
		}

		public ResourceType Type
		{
			get => _type;
			private set
			{
				if( Equals( _type, value ) )
					return;

				_type = value;
				// DisplayName is computed from Type and has no notification of its own, so it is
				// notified here.
				NotifyOfPropertyChange( nameof( DisplayName ) );
				NotifyOfPropertyChange();
			}
		}

		public string DisplayName => Type.GetDisplayName();

		public int CostDelay
		{
			get => _costDelay;
			set
			{
				if( Equals( _costDelay, value ) )
					return;

				_costDelay = value;
				NotifyOfPropertyChange();
				NotifyOfPropertyChange( () => CostDelay );
			}
		}
	}
}
