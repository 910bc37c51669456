/*
 * Holds one code set's escalation allocation type and, when that type assigns escalation to a
 * specific code, the code of the set that receives it. The constructor builds a code lookup for
 * the set through the injected factory and restores the stored allocated code by id, but only for
 * the specific-code type. Later changes to the allocation type notify the dependent visibility and
 * display properties and reset the selection: to the first Standard code for the specific-code
 * type, and to null for any other type.
 */
using System;
using System.Linq;
using System.Windows.Markup;
using Calretec.ExpertEstimation.Client.ViewModels.CodeLookup;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Client.ViewModels.CashFlow.CashFlowScenarioOptions.CashFlowEscalation
{
	public class ScenarioCodeSetOptionsViewModel : ValidatedModelBase
	{
		private CodeSetEscalationAllocationType _escalationAllocationType;
		private CodeLookupItemViewModel _selectedCode;

		public delegate ScenarioCodeSetOptionsViewModel Factory( string codeSetName, string description, Guid codeSetId,
		                                                         CodeSetEscalationAllocationType escalationAllocationType, Guid? allocatedCodeId );

		public ScenarioCodeSetOptionsViewModel( CodeLookupViewModel.Factory codeLookupViewModelFactory,
		                                        string codeSetName, string description, Guid codeSetId, CodeSetEscalationAllocationType escalationAllocationType, Guid? allocatedCodeId )
		{
			CodeSetName = codeSetName;
			CodeSetDescription = description;
			CodeSetId = codeSetId;
			// Set while CodeLookupViewModel is still null, so the setter's guard leaves
			// SelectedCode null; the real selection is made after the lookup exists.
			EscalationAllocationType = escalationAllocationType;
			CodeLookupViewModel = codeLookupViewModelFactory( codeSetId, true );
			// If no item's Id matches allocatedCodeId, or it is null, no code is selected.
			SelectedCode = _escalationAllocationType != CodeSetEscalationAllocationType.AssignEscalationToSpecificCode ? null : CodeLookupViewModel.Items.FirstOrDefault( c => c.Id == allocatedCodeId );
		}
		public Guid CodeSetId { get; }

		public string CodeSetName { get; }
		public string CodeSetDescription { get; }
		public CodeLookupViewModel CodeLookupViewModel { get; }

		public CodeLookupItemViewModel SelectedCode
		{
			get => _selectedCode;
			set
			{
				if( ReferenceEquals( _selectedCode, value ) )
					return;

				_selectedCode = value;
				NotifyOfPropertyChange();
			}
		}

		[DependsOn( nameof( EscalationAllocationType ) )]
		public bool IsCodeSelectionVisible => _escalationAllocationType == CodeSetEscalationAllocationType.AssignEscalationToSpecificCode;

		[DependsOn( nameof( EscalationAllocationType ) )]
		public string EscalationAllocationTypeDisplayValue => EscalationAllocationType.ToDescription();

		public CodeSetEscalationAllocationType EscalationAllocationType
		{
			get => _escalationAllocationType;
			set
			{
				if( _escalationAllocationType == value )
					return;

				_escalationAllocationType = value;
				NotifyOfPropertyChange( nameof(IsCodeSelectionVisible) );
				NotifyOfPropertyChange( nameof(EscalationAllocationTypeDisplayValue) );
				NotifyOfPropertyChange();
				NotifyOfPropertyChange( () => EscalationAllocationType );

				// The null checks cover the constructor call, which runs this setter before the
				// lookup is created.
				if( _escalationAllocationType == CodeSetEscalationAllocationType.AssignEscalationToSpecificCode && CodeLookupViewModel?.Items != null )
				{
					// An edited type resets the choice to the first Standard code instead of
					// keeping an earlier one; SelectedCode is null if the set has none.
					SelectedCode = CodeLookupViewModel.Items.FirstOrDefault( c => c.CodeType == CodeType.Standard );
				}
				else
				{
					SelectedCode = null;
				}
			}
		}
	}
}
