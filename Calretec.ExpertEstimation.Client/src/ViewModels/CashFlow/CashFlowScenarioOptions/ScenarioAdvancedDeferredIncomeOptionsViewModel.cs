/*
 * Backs the advanced deferred income page of the cash flow scenario options. RefreshData loads the
 * items from an options model, and Calculate sends the items and the project total to the
 * calculator, copies the results back onto the matching items by Id and rebuilds the balance
 * warning. Adding or removing a date and a project total update all run Calculate again. Through
 * its message handlers it adds its validation result to save checks and writes the processing
 * method and the item DTOs into the data being saved.
 */
using Caliburn.Micro;
using Calretec.ExpertEstimation.Calculations.Calculators;
using Calretec.ExpertEstimation.Calculations.Calculators.AdvancedDeferredIncome;
using Calretec.ExpertEstimation.Calculations.Contexts;
using Calretec.ExpertEstimation.Client.Models.CashFlowScenarios;
using Calretec.ExpertEstimation.Client.Providers;
using Calretec.ExpertEstimation.Client.ViewModels.CashFlow.CashFlowScenarioOptions.CashFlowAdvancedDeferredIncome;
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.Controls.ColouredText;
using Calretec.ExpertEstimation.ClientInfrastructure.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums.SavvyHelp;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests.CashFlow.CashFlowScenarios;
using Calretec.ExpertEstimation.ClientInfrastructure.Interfaces.ViewModels;
using Calretec.ExpertEstimation.ClientInfrastructure.SavvyHelp;
using Calretec.ExpertEstimation.Dtos.CashFlowScenarios;
using DevExpress.Xpf.Grid;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Validation;
using System;
using System.Linq;
using System.Windows.Media;
using DecimalExtensions = Calretec.ExpertEstimation.Extensions.DecimalExtensions;

namespace Calretec.ExpertEstimation.Client.ViewModels.CashFlow.CashFlowScenarioOptions;

[ViewModelSavvyHelpTarget(SavvyHelpTarget.CashFlowScenarioOptionsAdvancedDeferredIncomePage)]
public class ScenarioAdvancedDeferredIncomeOptionsViewModel : PropertyChangedBaseEx, IAmACashFlowScenarioOptionsViewModel,
    IHandle<CanSaveClientRequest>,
    IHandle<CashFlowScenarioOptionsDataToSaveClientRequest>,
    IHandle<ChangeIsEditingClientRequest>,
    IHaveSearchArea,
    IHandle<ProjectTotalUpdatedClientMessage>
{
    private readonly IAdvancedDeferredIncomeCalculator _calculator;
    private readonly ICalculatedValuesProvider _calculatedValuesProvider;
    /// <summary>
    /// Set from outside through SetLockScope; the setter raises a change notification only when the
    /// Guid actually differs.
    /// </summary>
    private Guid _lockScope;
    private bool _isEditing;
    private AdvancedDeferredIncomeItemViewModel _currentAdvancedDeferredIncome;
    private AdvancedDeferredIncomeProcessingMethod _advancedDeferredIncomeProcessingMethod;

    public ScenarioAdvancedDeferredIncomeOptionsViewModel(IAdvancedDeferredIncomeCalculator calculator,
        ICalculatedValuesProvider calculatedValuesProvider)
    {
        _calculator = calculator;
        _calculatedValuesProvider = calculatedValuesProvider;

        // The three collections are created once and exposed as get-only properties; later loads
        // replace their contents, so views stay bound to the same instances.
        AdvancedDeferredIncome = new BindableCollectionEx<AdvancedDeferredIncomeItemViewModel>(true);
        SelectedAdvancedDeferredIncome = new BindableCollectionEx<AdvancedDeferredIncomeItemViewModel>(true);
        UnbalancedWarning = new BindableCollectionEx<ColouredTextElement>(true);
    }

    public SearchArea WindowSearchArea => SearchArea.CashFlowScenarioOptionsAdvancedDeferredIncome;

    public string DisplayName => "Cash Flow Scenario Options - Advanced Deferred Income";

    public Guid LockScope
    {
        get => _lockScope;
        private set
        {
            if (Equals(_lockScope, value))
            {
                return;
            }

            _lockScope = value;
            NotifyOfPropertyChange();
        }
    }

    public void SetLockScope(Guid lockScope) => LockScope = lockScope;

    public void Handle(CanSaveClientRequest message)
    {
        // ANDs with the incoming flag, so a false set by another handler stays false; IsValid is
        // still evaluated every time because it is called first.
        message.CanSave = IsValid() && message.CanSave;
        message.IsHandled = true;
    }

    public void Handle(CashFlowScenarioOptionsDataToSaveClientRequest message)
    {
        message.Data.AdvancedDeferredIncomeProcessingMethod = AdvancedDeferredIncomeProcessingMethod;
        // Only the field matching the item's calculation method is kept: Value for the Value
        // method and the percentage for PercentageOfContractValue, while the other becomes null.
        // CumulativeValue is always copied.
        message.Data.AdvancedDeferredIncome = AdvancedDeferredIncome.Select(adi => new AdvancedDeferredIncomeDto(
            adi.Id,
            adi.Date,
            adi.Description,
            adi.CalculationMethod == AdvancedDeferredIncomeCalculationMethodEnum.Value
                ? adi.Value
                : default(decimal?),
            adi.CalculationMethod,
            adi.CalculationMethod == AdvancedDeferredIncomeCalculationMethodEnum.PercentageOfContractValue
                ? adi.PercentageOfContractValue
                : default(decimal?),
            adi.CumulativeValue
        )).ToList();
        // Marks that this page has written its part of the save data.
        message.AdvancedDeferredIncomeOptionsLoaded = true;
    }

    public void Handle(ChangeIsEditingClientRequest message)
    {
    }

    public string HeaderText => Client.Properties.Resources.AdvancedDeferredIncome;

    public bool IsEditing
    {
        get => _isEditing;
        set
        {
            if (Equals(_isEditing, value))
            {
                return;
            }

            _isEditing = value;
            NotifyOfPropertyChange();
        }
    }

    public bool IsValid() => this.Validate();

    public void RefreshData(CashFlowScenarioOptionsModel options)
    {
        AdvancedDeferredIncomeProcessingMethod = options.AdvancedDeferredIncomeProcessingMethod;
        // Each model is wrapped in a new item view model with this page as its owner. Calculate
        // follows so that cumulative values and the warning match the loaded data rather than
        // stale results.
        AdvancedDeferredIncome.ReplaceWith(options.AdvancedDeferredIncome
            .Select(model => new AdvancedDeferredIncomeItemViewModel(this, model)).ToList());
        Calculate();
    }

    [CollectionValidate]
    public BindableCollectionEx<AdvancedDeferredIncomeItemViewModel> AdvancedDeferredIncome { get; }

    public BindableCollectionEx<AdvancedDeferredIncomeItemViewModel> SelectedAdvancedDeferredIncome { get; }

    public AdvancedDeferredIncomeItemViewModel CurrentAdvancedDeferredIncome
    {
        get => _currentAdvancedDeferredIncome;
        set
        {
            if (_currentAdvancedDeferredIncome == value)
            {
                return;
            }

            _currentAdvancedDeferredIncome = value;
            NotifyOfPropertyChange();
        }
    }

    public AdvancedDeferredIncomeProcessingMethod AdvancedDeferredIncomeProcessingMethod
    {
        get => _advancedDeferredIncomeProcessingMethod;
        set
        {
            if (Equals(_advancedDeferredIncomeProcessingMethod, value))
            {
                return;
            }

            _advancedDeferredIncomeProcessingMethod = value;
            NotifyOfPropertyChange();
        }
    }

    public void AddDate()
    {
        // A new row is dated today, then recalculated and validated so the grid and any save
        // checks reflect it at once.
        AdvancedDeferredIncome.Add(new AdvancedDeferredIncomeItemViewModel(this, DateTime.Today));
        Calculate();
        this.Validate();
    }

    public BindableCollectionEx<ColouredTextElement> UnbalancedWarning { get; }

    public void RemoveDate()
    {
        // Takes a snapshot of the selection first, so changes to the selection caused by the
        // removal do not alter the set being removed.
        AdvancedDeferredIncomeItemViewModel[] selectedAdvancedDeferredIncomes = SelectedAdvancedDeferredIncome.ToArray();
        AdvancedDeferredIncome.RemoveRange(selectedAdvancedDeferredIncomes);
        Calculate();
        this.Validate();
    }

    /// <summary>
    /// This is computed, so it raises no notification by itself;
    /// SelectedAdvancedDeferredIncomeChanged raises it whenever the grid selection changes.
    /// </summary>
    public bool CanRemoveDate => SelectedAdvancedDeferredIncome.Any();

    public void SelectedAdvancedDeferredIncomeChanged()
    {
        NotifyOfPropertyChange(() => CanRemoveDate);
    }

    public void Calculate()
    {
        // The context holds one calculation model per item (Id, date, method, value, percentage)
        // plus the current project total from the provider.
        var context = new AdvancedDeferredIncomeCalculationContext(AdvancedDeferredIncome
                .Select(adi => new AdvancedDeferredIncomeCalculationModel(adi.Id, adi.Date,
                    adi.CalculationMethod, adi.Value, adi.PercentageOfContractValue))
                .ToArray(),
            _calculatedValuesProvider.ProjectTotal);

        // The calculator works on the context; the results are then read from its
        // CalculationModels and UnbalancedAmount.
        _calculator.Calculate(context);

        // Item Ids must be unique, because ToDictionary throws on a duplicate key.
        var viewModels = AdvancedDeferredIncome.ToDictionary(i => i.Id, i => i);

        foreach (IAdvancedDeferredIncomeCalculationModel calculationModel in context.CalculationModels)
        {
            // A result whose Id matches no current item is skipped.
            if (viewModels.TryGetValue(calculationModel.Id, out AdvancedDeferredIncomeItemViewModel viewModel))
            {
                viewModel.UpdateFromCalculationModel(calculationModel);
            }
        }

        // A positive amount is a surplus and a negative one a deficit; an amount close to zero
        // shows the balanced message instead.
        var unbalancedInSurplus = context.UnbalancedAmount > 0m;
        // The amount uses N0 when it is whole and N2 otherwise. For example, 1500 gives "1,500" in
        // green with the surplus wording, and -12.5 has a remainder of -0.5, so it gives "-12.50"
        // in red with the deficit wording; the separators follow the current culture.
        UnbalancedWarning.ReplaceWith(context.UnbalancedAmount.IsApproxZero()
            ? [
                new ColouredTextElement(Client.Properties.Resources.BalancedAdvancedDeferredIncomeWarning, Brushes.Black)
            ]
            : [
                new ColouredTextElement(
                    Properties.Resources.UnbalancedAdvancedDeferredIncomeWarningStart.FormatWith(unbalancedInSurplus
                        ? Client.Properties.Resources.Surplus
                        : Client.Properties.Resources.Deficit), Brushes.Black),
                new ColouredTextElement(
                    context.UnbalancedAmount.ToString(
                        context.UnbalancedAmount % 1m == 0m ? "N0" : "N2"),
                    unbalancedInSurplus ? Brushes.Green : Brushes.Red),
                new ColouredTextElement(".", Brushes.Black)
            ]);
        NotifyOfPropertyChange(() => UnbalancedWarning);
    }

    public void SetCurrentAdvancedDeferredIncome(AdvancedDeferredIncomeItemViewModel viewModel)
        => CurrentAdvancedDeferredIncome = viewModel;

    /// <summary>
    /// Cancels cell editing for an item that does not allow it. The column is found by comparing
    /// its SortMemberPath with the property name, and the Value and percentage checks each apply on
    /// their own.
    /// </summary>
    public void BeginningEdit(System.Windows.Controls.DataGridBeginningEditEventArgs e)
    {
        if (e.Row.Item is not AdvancedDeferredIncomeItemViewModel viewModel)
        {
            return;
        }

        if (!viewModel.CanEditPercentageOfContractValue && e.Column.SortMemberPath == nameof(AdvancedDeferredIncomeItemViewModel.PercentageOfContractValue))
        {
            e.Cancel = true;
        }

        if (!viewModel.CanEditValue && e.Column.SortMemberPath == nameof(AdvancedDeferredIncomeItemViewModel.Value))
        {
            e.Cancel = true;
        }
    }

    /// <summary>
    /// The calculation context includes the project total, so a change to the total triggers a full
    /// recalculation and a new warning.
    /// </summary>
    public void Handle(ProjectTotalUpdatedClientMessage message) => Calculate();
}
