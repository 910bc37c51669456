/*
 * Edits the income options of a cash flow scenario: an income delay, a progress claim frequency
 * and a list of progress claim dates that the user can change when the frequency is Custom.
 * RefreshData loads these values from a CashFlowScenarioOptionsModel. When a save is prepared,
 * handled requests let this page take part: CanSaveClientRequest combines this page's validity
 * into a shared flag, and CashFlowScenarioOptionsDataToSaveClientRequest copies the values into
 * the request's data as DTOs. Adding dates needs the Custom frequency; removing them also needs a
 * selection, and SelectedProgressClaimDatesChanged keeps the remove guard current.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using Caliburn.Micro;
using Calretec.ExpertEstimation.Client.Models.CashFlowScenarios;
using Calretec.ExpertEstimation.Client.Properties;
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums.SavvyHelp;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests.CashFlow.CashFlowScenarios;
using Calretec.ExpertEstimation.ClientInfrastructure.Interfaces.ViewModels;
using Calretec.ExpertEstimation.ClientInfrastructure.SavvyHelp;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.Dtos.CashFlowScenarios;
using Calretec.ExpertEstimation.Enums;

using Calretec.ExpertEstimation.Validation;

namespace Calretec.ExpertEstimation.Client.ViewModels.CashFlow.CashFlowScenarioOptions
{
	[ViewModelSavvyHelpTarget( SavvyHelpTarget.CashFlowScenarioOptionsIncomePage )]
	public class ScenarioIncomeOptionsViewModel :
		ValidatedModelBase,
		IAmACashFlowScenarioOptionsViewModel,
		IHaveLockScope,
		IHandle<CanSaveClientRequest>,
		IHandle<CashFlowScenarioOptionsDataToSaveClientRequest>,
		IHandle<ChangeIsEditingClientRequest>
	{
		private Guid _lockScope;
		private int _incomeDelay;
		private CashFlowScenarioProgressClaimFrequency _progressClaimFrequency;
		private BindableCollectionEx<ProgressClaimDateModel> _progressClaimDates;
		private BindableCollectionEx<ProgressClaimDateModel> _selectedProgressClaimDates;
		private bool _isEditing;

		public ScenarioIncomeOptionsViewModel()
		{
			// Both collections are created only here; their setters are private and RefreshData
			// clears and refills them, so bindings keep the same instances.
			ProgressClaimDates = new BindableCollectionEx<ProgressClaimDateModel>( true );
			SelectedProgressClaimDates = new BindableCollectionEx<ProgressClaimDateModel>( true );
		}

		public Guid LockScope
		{
			get => _lockScope;
			private set
			{
				if ( Equals( _lockScope, value ) )
					return;

				_lockScope = value;
				NotifyOfPropertyChange();
			}
		}

		[CustomValidation( typeof( ScenarioIncomeOptionsViewModel ), nameof( ValidateIncomeDelay ) )]
		public int IncomeDelay
		{
			get => _incomeDelay;
			set
			{
				if( Equals( _incomeDelay, value ) )
					return;

				_incomeDelay = value;
				NotifyOfPropertyChange();
			}
		}

		public static ValidationResult ValidateIncomeDelay( int incomeDelay, ValidationContext context )
		{
			// A direct cast, so validating any other object type throws instead of returning a
			// result.
			ScenarioIncomeOptionsViewModel viewModel = ( ScenarioIncomeOptionsViewModel )context.ObjectInstance;

			// Values from -999 to 999 inclusive pass; 1000 or -1000 fail.
			if( viewModel.IncomeDelay < -999 || viewModel.IncomeDelay > 999 )
				return new ValidationResult( "Income Delay must be greater than -999 days and less than 999 days." );

			return ValidationResult.Success;
		}

		public CashFlowScenarioProgressClaimFrequency ProgressClaimFrequency
		{
			get => _progressClaimFrequency;
			set
			{
				if( Equals( _progressClaimFrequency, value ) )
					return;

				_progressClaimFrequency = value;
				// These three properties are computed from the frequency and raise no
				// notifications of their own, so they are notified here.
				NotifyOfPropertyChange( nameof( IsCustomDatesSelected ) );
				NotifyOfPropertyChange( nameof( CanAddDate ) );
				NotifyOfPropertyChange( nameof( CanRemoveDate ) );
				NotifyOfPropertyChange();
			}
		}

		[CollectionValidate]
		public BindableCollectionEx<ProgressClaimDateModel> ProgressClaimDates
		{
			get => _progressClaimDates;
			private set
			{
				if( ReferenceEquals( _progressClaimDates, value ) )
					return;

				_progressClaimDates = value;
				NotifyOfPropertyChange();
			}
		}

		public BindableCollectionEx<ProgressClaimDateModel> SelectedProgressClaimDates
		{
			get => _selectedProgressClaimDates;
			private set
			{
				if( ReferenceEquals( _selectedProgressClaimDates, value ) )
					return;

				_selectedProgressClaimDates = value;
				NotifyOfPropertyChange( nameof( CanRemoveDate ) );
				NotifyOfPropertyChange();
			}
		}

		public string HeaderText => Client.Properties.Resources.Income;

		public bool IsEditing
		{
			get => _isEditing;
			set
			{
				if( Equals( _isEditing, value ) )
					return;

				_isEditing = value;
				NotifyOfPropertyChange();
			}
		}

		public bool IsCustomDatesSelected => ProgressClaimFrequency == CashFlowScenarioProgressClaimFrequency.Custom;
		public bool CanAddDate => IsCustomDatesSelected;

		/// <summary>
		/// SelectedProgressClaimDates is never null, because the constructor creates it and nothing
		/// else assigns it.
		/// </summary>
		public bool CanRemoveDate => IsCustomDatesSelected && SelectedProgressClaimDates.Any();

		public void SetLockScope( Guid lockScope )
		{
			LockScope = lockScope;
		}

		public void RefreshData( CashFlowScenarioOptionsModel options )
		{
			IncomeDelay = options.IncomeDelay;
			ProgressClaimFrequency = options.ProgressClaimFrequency;
			// Existing dates are replaced rather than merged, and each new model gets this view
			// model as its first argument.
			ProgressClaimDates.Clear();
			ProgressClaimDates.AddRange( options.ProgressClaimDates.Select( pc => new ProgressClaimDateModel( this, pc.Date, pc.Comment ) ) );
		}

		public void Handle( CanSaveClientRequest message )
		{
			// The AND lets several handlers share one request: once any page reports invalid,
			// CanSave stays false, for example true && false gives false.
			message.CanSave = IsValid && message.CanSave;

			message.IsHandled = true;
		}

		public void Handle( CashFlowScenarioOptionsDataToSaveClientRequest message )
		{
			// Only date and comment are carried into the DTOs, taken from the current list at the
			// time of the request.
			var progressClaimDates = ProgressClaimDates.Select( pcd => new ProgressClaimDateDto( pcd.Date, pcd.Comment ) ).ToList();

			message.Data.IncomeDelay = IncomeDelay;
			message.Data.ProgressClaimFrequency = ProgressClaimFrequency;
			message.Data.ProgressClaimDates = progressClaimDates;
			// Tells the requester that the income page has filled in its part of the data.
			message.IncomeOptionsLoaded = true;
		}

		public void Handle( ChangeIsEditingClientRequest message )
		{
		}

		public void AddDate()
		{
			// New dates start at today; nothing here stops two entries from sharing a date.
			ProgressClaimDates.Add( new ProgressClaimDateModel( this, DateTime.Today ) );
		}

		public void RemoveDate()
		{
			// Copied to an array first so the removal works from a fixed snapshot of the
			// selection.
			ProgressClaimDateModel[] toRemove = SelectedProgressClaimDates.ToArray();
			ProgressClaimDates.RemoveRange( toRemove );
		}

		/// <summary>
		/// The selection collection keeps the same instance when its items change, so its setter's
		/// notification never fires for them; this re-raises CanRemoveDate instead.
		/// </summary>
		public void SelectedProgressClaimDatesChanged()
		{
			NotifyOfPropertyChange( () => CanRemoveDate );
		}

		/// <summary>
		/// The interface asks for a method, which is mapped here to the base class's IsValid
		/// property.
		/// </summary>
		bool IAmACashFlowScenarioOptionsViewModel.IsValid()
		{
			return IsValid;
		}
	}
}
