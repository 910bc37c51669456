/*
 * Holds the accrual options for one resource type, editing a new AccrualModel built from the one
 * passed in rather than that instance. Validate runs DataAnnotations validation on that model over
 * all of its properties and returns any errors as this view model's own, so the model's rules
 * decide whether these options are valid.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using Calretec.ExpertEstimation.Client.Models.CashFlowScenarios;
using Calretec.ExpertEstimation.ClientInfrastructure.Extensions;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Client.ViewModels.CashFlow.CashFlowScenarioOptions
{
	public class ScenarioResourceTypeAccrualOptionsViewModel : ValidatedModelBase, IValidatableObject
	{
		private ResourceType _resourceType;
		private AccrualModel _model;

		public ScenarioResourceTypeAccrualOptionsViewModel( ResourceType resourceType, AccrualModel model )
		{
			ResourceType = resourceType;
			Model = new AccrualModel( model );
		}

		public ResourceType ResourceType
		{
			get => _resourceType;
			private set
			{
				if( Equals( _resourceType, value ) )
					return;

				_resourceType = value;
				NotifyOfPropertyChange( nameof( DisplayName ) );
				NotifyOfPropertyChange();
			}
		}

		public string DisplayName => ResourceType.GetDisplayName();

		public AccrualModel Model
		{
			get => _model;
			private set
			{
				if( ReferenceEquals( _model, value ) )
					return;

				_model = value;
				NotifyOfPropertyChange();
			}
		}

		public IEnumerable<ValidationResult> Validate( ValidationContext validationContext )
		{
			// The context wraps Model, not this view model, so the attributes on the accrual
			// model's properties are the ones checked.
			ValidationContext context = new ValidationContext( Model, null );
			var results = new List<ValidationResult>();

			// The final true makes every validation attribute run, not only Required; the
			// collected errors are returned only when the check fails, and a pass returns an empty
			// sequence.
			if( !Validator.TryValidateObject( Model, context, results, true ) )
				return results;

			return Enumerable.Empty<ValidationResult>();
		}
	}
}
