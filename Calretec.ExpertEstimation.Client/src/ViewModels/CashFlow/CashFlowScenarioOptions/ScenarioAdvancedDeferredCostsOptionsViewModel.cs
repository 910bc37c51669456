/*
 * View model for an editable list of dated deferred cost entries within the cash flow scenario
 * options. RefreshData loads the entries from the options model, while AddDate and RemoveDate
 * change the list. After each of these, UpdateCumulativeValues runs the injected calculator over
 * every entry, copies the results back into the matching entries by Id and rebuilds a coloured
 * message showing whether the costs balance. When a save is requested, the entries are copied into
 * DTOs, and a can-save request combines this page's validation with the answer already carried by
 * the request.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using Caliburn.Micro;
using Calretec.ExpertEstimation.Calculations.Calculators;
using Calretec.ExpertEstimation.Calculations.Calculators.AdvancedDeferredCost;
using Calretec.ExpertEstimation.Calculations.Contexts;
using Calretec.ExpertEstimation.Client.Models.CashFlowScenarios;
using Calretec.ExpertEstimation.Client.ViewModels.CashFlow.CashFlowScenarioOptions.CashFlowAdvancedDeferredCosts;
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.Controls.ColouredText;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums;
using Calretec.ExpertEstimation.ClientInfrastructure.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums.SavvyHelp;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests.CashFlow.CashFlowScenarios;
using Calretec.ExpertEstimation.ClientInfrastructure.Interfaces.ViewModels;
using Calretec.ExpertEstimation.ClientInfrastructure.SavvyHelp;
using Calretec.ExpertEstimation.Dtos.CashFlowScenarios;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Validation;

namespace Calretec.ExpertEstimation.Client.ViewModels.CashFlow.CashFlowScenarioOptions
{
	[ViewModelSavvyHelpTarget(SavvyHelpTarget.CashFlowScenarioOptionsAdvancedDeferredCostsPage)]
	public class ScenarioAdvancedDeferredCostsOptionsViewModel : PropertyChangedBaseEx, IAmACashFlowScenarioOptionsViewModel
	{
		private readonly IAdvancedDeferredCostCalculator _calculator;
		private Guid lockScope;

		public ScenarioAdvancedDeferredCostsOptionsViewModel(IAdvancedDeferredCostCalculator calculator)
		{
			_calculator = calculator;
			AdvancedDeferredCosts = new BindableCollectionEx<AdvancedDeferredCostItemViewModel>();
			SelectedAdvancedDeferredCosts = new BindableCollectionEx<AdvancedDeferredCostItemViewModel>();

			UnbalancedWarning = new BindableCollectionEx<ColouredTextElement>();
		}

		public SearchArea WindowSearchArea => SearchArea.CashFlowScenarioOptionsAdvancedDeferredCosts;

		public string DisplayName => @"Cash Flow Scenario Options - Advanced Deferred Costs";

		public Guid LockScope
		{
			get => lockScope;
			private set
			{
				if (Equals(lockScope, value))
					return;

				lockScope = value;
				NotifyOfPropertyChange(nameof(LockScope));
			}
		}

		public void SetLockScope(Guid lockScope)
		{
			LockScope = lockScope;
		}

		public void Handle(CanSaveClientRequest message)
		{
			// ANDs with the incoming value, so a false already set by another handler is never
			// turned back into true.
			message.CanSave = IsValid() && message.CanSave;
			message.IsHandled = true;
		}

		public void Handle(CashFlowScenarioOptionsDataToSaveClientRequest message)
		{
			message.Data.AdvancedDeferredCosts = AdvancedDeferredCosts.Select(adc =>
			  new AdvancedDeferredCostsDto(adc.Id, adc.Date, adc.Description, adc.Value)).ToList();
			// Marks that this page's costs were written into the save data.
			message.AdvancedDeferredCostsOptionsLoaded = true;
		}

		public void Handle(ChangeIsEditingClientRequest message)
		{
			//Intentionally left empty.
		}

		public string HeaderText => Client.Properties.Resources.AdvancedDeferredCosts;

		private bool isEditing;

		public bool IsEditing
		{
			get => isEditing;
			set
			{
				if (Equals(isEditing, value))
					return;

				isEditing = value;
				NotifyOfPropertyChange(nameof(IsEditing));
			}
		}

		public bool IsValid() => this.Validate();

		[CollectionValidate]
		public BindableCollectionEx<AdvancedDeferredCostItemViewModel> AdvancedDeferredCosts { get; }

		public BindableCollectionEx<AdvancedDeferredCostItemViewModel> SelectedAdvancedDeferredCosts { get; }

		private AdvancedDeferredCostItemViewModel currentAdvancedDeferredCost;

		public AdvancedDeferredCostItemViewModel CurrentAdvancedDeferredCost
		{
			get => currentAdvancedDeferredCost;
			set
			{
				if (currentAdvancedDeferredCost == value)
					return;

				currentAdvancedDeferredCost = value;
				NotifyOfPropertyChange(nameof(CurrentAdvancedDeferredCost));
			}
		}

		public void RefreshData(CashFlowScenarioOptionsModel options)
		{
			// The entries are replaced wholesale rather than merged, and the recalculation then
			// makes the derived values and the balance message match the new list.
			AdvancedDeferredCosts.ReplaceWith(
			options.AdvancedDeferredCosts.Select(model => new AdvancedDeferredCostItemViewModel(this, model)).ToList());

			UpdateCumulativeValues();
		}

		public void AddDate()
		{
			// New entries are dated today. The collection is validated afterwards so that the new
			// entry's validation state shows at once.
			AdvancedDeferredCosts.Add(new AdvancedDeferredCostItemViewModel(this, DateTime.Today));

			UpdateCumulativeValues();

			this.Validate();
		}

		public BindableCollectionEx<ColouredTextElement> UnbalancedWarning { get; }

		public void RemoveDate()
		{
			// Copies the selection into an array first, so RemoveRange works on a fixed set even
			// if the selection collection changes as entries leave the list.
			var items = SelectedAdvancedDeferredCosts.ToArray();
			AdvancedDeferredCosts.RemoveRange(items);

			UpdateCumulativeValues();

			this.Validate();
		}

		public bool CanRemoveDate => SelectedAdvancedDeferredCosts.Any();

		/// <summary>
		/// CanRemoveDate is derived from the selection and raises no notification itself, so this
		/// handler must run whenever the selection changes, or the remove action's enabled state
		/// goes stale.
		/// </summary>
		public void SelectedAdvancedDeferredCostsChanged()
		{
			NotifyOfPropertyChange(() => CanRemoveDate);
		}

		public void UpdateCumulativeValues()
		{
			// The calculator sees only Id, Date and Value; descriptions play no part in the
			// calculation.
			var calculationContext = new AdvancedDeferredCostCalculationContext(
				AdvancedDeferredCosts.Select(adi => new AdvancedDeferredCostCalculationModel(adi.Id, adi.Date, adi.Value))
									 .ToArray());

			_calculator.Calculate(calculationContext);

			// Ids must be unique within the list, or ToDictionary throws.
			var itemViewModelsById = AdvancedDeferredCosts.ToDictionary(i => i.Id, i => i);

			foreach (var item in calculationContext.CalculationModels)
			{
				// Results whose Id matches no current entry are skipped.
				if (itemViewModelsById.TryGetValue(item.Id, out var viewModel))
				{
					viewModel.UpdateFromCalculationModel(item);
				}
			}

			// A positive amount is a surplus and a negative one a deficit. An amount close enough
			// to zero for IsApproxZero shows the balanced message instead.
			var isSurplus = calculationContext.UnbalancedAmount > 0;
			// Whole amounts use N0 and others use N2. For example, 1500 shows as "1,500" in green,
			// while -12.5 shows as "-12.50" in red and keeps its minus sign. Separators depend on
			// the current culture.
			UnbalancedWarning.ReplaceWith(calculationContext.UnbalancedAmount.IsApproxZero()
				? new[] { new ColouredTextElement(Client.Properties.Resources.BalancedAdvancedDeferredCostsWarning, Brushes.Black) }
				: new[]
				{
					new ColouredTextElement(Client.Properties.Resources.UnbalancedAdvancedDeferredCostsWarningStart.FormatWith(isSurplus ? Client.Properties.Resources.Surplus : Client.Properties.Resources.Deficit), Brushes.Black),
					new ColouredTextElement(calculationContext.UnbalancedAmount.ToString(calculationContext.UnbalancedAmount % 1 == 0 ? "N0" : "N2"), isSurplus ? Brushes.Green : Brushes.Red),
					new ColouredTextElement(".", Brushes.Black)
				});
			// Raised explicitly for the UnbalancedWarning collection after its contents are
			// replaced.
			NotifyOfPropertyChange(() => UnbalancedWarning);
		}

		public void SetCurrentAdvancedDeferredCost(AdvancedDeferredCostItemViewModel viewModel)
		{
			// The property setter skips notification when the same entry is set again.
			CurrentAdvancedDeferredCost = viewModel;
		}
	}
}
