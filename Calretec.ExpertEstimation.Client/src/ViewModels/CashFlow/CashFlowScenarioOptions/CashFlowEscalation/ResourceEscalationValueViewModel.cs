/*
 * Holds one escalation entry for a resource: a date, a comment and a percent change, plus a rate
 * worked out from an optional current rate of the resource. Rate and PercentChange are kept in
 * step both ways: the percent gives rate = current + percent × current, and a typed rate gives
 * percent = rate / current − 1. Date validation asks a callback supplied by the owner whether the
 * date may be used. SetResourceCurrentRate can supply or replace the base rate after construction
 * and recomputes the rate from the stored percent.
 */
using System;
using System.ComponentModel.DataAnnotations;
using Calretec.ExpertEstimation.Client.Models.ProjectProperties;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;

namespace Calretec.ExpertEstimation.Client.ViewModels.CashFlow.CashFlowScenarioOptions.CashFlowEscalation
{
	public class ResourceEscalationValueViewModel : ValidatedModelBase
	{
		/// <summary>
		/// Returns true when the date may be used; ValidateDate calls it on every validation of
		/// Date.
		/// </summary>
		private readonly Func<DateTime, bool> _validateUniquenessCallback;
		private decimal? _resourceCurrentRate;
		private decimal _percentChange;
		private decimal _rate;
		private DateTime _date;
		private string _comment;

		public delegate ResourceEscalationValueViewModel Factory( ResourceTypeEscalationModel model,
			Func<DateTime, bool> validateUniquenessCallback, decimal? resourceCurrentRate = null );

		public ResourceEscalationValueViewModel( ResourceTypeEscalationModel model, Func<DateTime, bool> validateUniquenessCallback, decimal? resourceCurrentRate = null )
		{
			_validateUniquenessCallback = validateUniquenessCallback;
			Date = model.Date;
			Comment = model.Comment;
			// The backing field is written directly and before the current rate is known, so the
			// rate is derived once below, and stays zero when no current rate is given.
			_percentChange = model.PercentChange;
			_resourceCurrentRate = resourceCurrentRate;

			if( _resourceCurrentRate.HasValue )
			{
				SetResourceCurrentRate( _resourceCurrentRate.Value );
			}
		}

		[CustomValidation( typeof(ResourceEscalationValueViewModel), nameof(ValidateDate) )]
		public DateTime Date
		{
			get => _date;
			set
			{
				if( Equals( _date, value ) )
					return;

				_date = value;
				NotifyOfPropertyChange();
			}
		}

		public static ValidationResult ValidateDate( DateTime date, ValidationContext context )
		{
			// An object of another type gets a failed result instead of an exception.
			if( !( context.ObjectInstance is ResourceEscalationValueViewModel item ) )
				return new ValidationResult( "Unable to determine the item instance type being validated." );

			if( item._validateUniquenessCallback( date ) )
				return ValidationResult.Success;

			return new ValidationResult( "Date is already defined" );
		}

		public void SetResourceCurrentRate( decimal resourceCurrentRate )
		{
			_resourceCurrentRate = resourceCurrentRate;
			// The percent is a multiplier, not a whole number: with a current rate of 100 and a
			// percent change of 0.05, the rate becomes 100 + 5 = 105.
			_rate = _resourceCurrentRate.Value + ( _percentChange * _resourceCurrentRate.Value );
			NotifyOfPropertyChange(() => Rate);
		}

		public decimal PercentChange
		{
			get => _percentChange;
			set
			{
				if( Equals( _percentChange, value ) )
					return;

				_percentChange = value;
				NotifyOfPropertyChange();
				NotifyOfPropertyChange( () => PercentChange );

				if( !_resourceCurrentRate.HasValue )
					return;

				// Same formula as SetResourceCurrentRate; without a current rate only the percent
				// changes and Rate keeps its old value.
				_rate = _resourceCurrentRate.Value + ( _percentChange * _resourceCurrentRate.Value );
				NotifyOfPropertyChange( () => Rate );
			}
		}

		public decimal Rate
		{
			get => _rate;
			set
			{
				if( Equals( _rate, value ) )
					return;

				// With no current rate, or a zero one, there is no base to derive a percent from,
				// so the edit is ignored.
				if( !_resourceCurrentRate.HasValue || _resourceCurrentRate.Value == 0m )
					return;

				_rate = value;
				NotifyOfPropertyChange();

				// Inverse of the rate formula: a rate of 110 on a current rate of 100 gives 110 /
				// 100 − 1 = 0.10.
				_percentChange = ( _rate / _resourceCurrentRate.Value ) - 1.0m;
				NotifyOfPropertyChange( () => Rate );
				NotifyOfPropertyChange( () => PercentChange );
			}
		}

		public string Comment
		{
			get => _comment;
			set
			{
				if( string.Equals( _comment, value, StringComparison.Ordinal ) )
					return;

				_comment = value;
				NotifyOfPropertyChange();
			}
		}
	}
}
