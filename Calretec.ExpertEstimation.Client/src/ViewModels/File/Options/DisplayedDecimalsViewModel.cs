/*
 * Options page for how many decimals are displayed. Only one value is persisted: LoadOptions and
 * SaveOptions copy DisplayRoundings between an OptionsModel and the DisplayRounding property.
 * ResetOptions loads a freshly constructed OptionsModel, which gives the model's defaults. Five
 * option groups each have a visible flag and a read-only flag. These flags come from the project's
 * edition and feature usage, and they are computed once in the constructor and again on each
 * UsabilityUpdatedClientMessage.
 */
using Calretec.ExpertEstimation.Client.Interfaces;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.Options;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.FeatureToggling;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Client.ViewModels.File.Options
{
	using Resources = Calretec.ExpertEstimation.Client.Properties.Resources;
	public class DisplayedDecimalsViewModel : ViewModel, IAmAUserOptionsViewModel
	{
		private DisplayRoundings displayRounding;
		private bool isMatrixOptionsVisible;
		private bool isMatrixOptionsReadonly;
		private bool isCodeOptionsVisible;
		private bool isCodeOptionsReadonly;
		private bool isCashFlowOptionsVisible;
		private bool isCashFlowOptionsReadonly;
		private bool isMetricOptionsVisible;
		private bool isMetricOptionsReadonly;
		private bool isAnalysisOptionsVisible;
		private bool isAnalysisOptionsReadonly;

		public DisplayedDecimalsViewModel(IClientEventBroker clientEventBroker, ICurrentProjectInformationProvider currentProjectInformationProvider, ISecurityProvider securityProvider)
			: base(clientEventBroker, securityProvider)
		{
			// The flags are set before IsReady, so the view never sees them in their default
			// state.
			EvaluateFeatureOptionScope(currentProjectInformationProvider.CurrentEdition, currentProjectInformationProvider.FeatureUsageTotals);

			IsReady = true;
		}

		public DisplayRoundings DisplayRounding
		{
			get => displayRounding;
			set
			{
				// The equality guard stops a reload of the same value from raising a property
				// change.
				if (displayRounding == value) return;

				displayRounding = value;
				NotifyOfPropertyChange();
			}
		}

		public string HeaderText => Resources.ProjectOptionsProjectDisplayDecimalsHeader;

		public string Description => Resources.ProjectOptionsProjectDisplayDecimalsDescription;

		public bool IsMatrixOptionsVisible
		{
			get => isMatrixOptionsVisible;
			set
			{
				// The same guard appears in every flag setter below. EvaluateFeatureOptionScope
				// assigns all ten flags on each call, so only flags whose value actually changes
				// raise notifications.
				if (Equals(isMatrixOptionsVisible, value)) return;
				isMatrixOptionsVisible = value;
				NotifyOfPropertyChange();
			}
		}
		public bool IsMatrixOptionsReadonly
		{
			get => isMatrixOptionsReadonly;
			set
			{
				if (Equals(isMatrixOptionsReadonly, value)) return;
				isMatrixOptionsReadonly = value;
				NotifyOfPropertyChange();
			}
		}
		public bool IsCodeOptionsVisible
		{
			get => isCodeOptionsVisible;
			set
			{
				if (Equals(isCodeOptionsVisible, value)) return;
				isCodeOptionsVisible = value;
				NotifyOfPropertyChange();
			}
		}
		public bool IsCodeOptionsReadonly
		{
			get => isCodeOptionsReadonly;
			set
			{
				if (Equals(isCodeOptionsReadonly, value)) return;
				isCodeOptionsReadonly = value;
				NotifyOfPropertyChange();
			}
		}
		public bool IsCashFlowOptionsVisible
		{
			get => isCashFlowOptionsVisible;
			set
			{
				if (Equals(isCashFlowOptionsVisible, value)) return;
				isCashFlowOptionsVisible = value;
				NotifyOfPropertyChange();
			}
		}
		public bool IsCashFlowOptionsReadonly
		{
			get => isCashFlowOptionsReadonly;
			set
			{
				if (Equals(isCashFlowOptionsReadonly, value)) return;
				isCashFlowOptionsReadonly = value;
				NotifyOfPropertyChange();
			}
		}
		public bool IsMetricOptionsVisible
		{
			get => isMetricOptionsVisible;
			set
			{
				if (Equals(isMetricOptionsVisible, value)) return;
				isMetricOptionsVisible = value;
				NotifyOfPropertyChange();
			}
		}
		public bool IsMetricOptionsReadonly
		{
			get => isMetricOptionsReadonly;
			set
			{
				if (Equals(isMetricOptionsReadonly, value)) return;
				isMetricOptionsReadonly = value;
				NotifyOfPropertyChange();
			}
		}
		public bool IsAnalysisOptionsVisible
		{
			get => isAnalysisOptionsVisible;
			set
			{
				if (Equals(isAnalysisOptionsVisible, value)) return;
				isAnalysisOptionsVisible = value;
				NotifyOfPropertyChange();
			}
		}
		public bool IsAnalysisOptionsReadonly
		{
			get => isAnalysisOptionsReadonly;
			set
			{
				if (Equals(isAnalysisOptionsReadonly, value)) return;
				isAnalysisOptionsReadonly = value;
				NotifyOfPropertyChange();
			}
		}
		public void LoadOptions(OptionsModel options)
		{
			DisplayRounding = options.DisplayRoundings;
		}

		public void SaveOptions(OptionsModel options)
		{
			options.DisplayRoundings = DisplayRounding;
		}

		public void ResetOptions()
		{
			// Resetting touches only DisplayRounding. The visibility and read-only flags stay as
			// they were.
			LoadOptions(new OptionsModel());
		}

		public override void Handle(UsabilityUpdatedClientMessage message)
		{
			// The flags are recomputed from the message's edition and feature usage before the
			// base handler runs.
			EvaluateFeatureOptionScope(message.Edition, message.FeatureUsage);
			base.Handle(message);
		}
		private void EvaluateFeatureOptionScope(Editions edition, Dtos.Projects.FeatureUsageTotalsDto featureUsage)
		{
			// All five groups become read-only together whenever the edition is below Advanced.
			IsMatrixOptionsReadonly = !edition.IsAtLeast(Editions.Advanced);
			IsCodeOptionsReadonly = !edition.IsAtLeast(Editions.Advanced);
			IsCashFlowOptionsReadonly = !edition.IsAtLeast(Editions.Advanced);
			IsAnalysisOptionsReadonly = !edition.IsAtLeast(Editions.Advanced);
			IsMetricOptionsReadonly = !edition.IsAtLeast(Editions.Advanced);

			// A null featureUsage counts as no usage, so the group is shown only when it is
			// editable.
			bool hasMatrices = featureUsage?.HasMatrices == true;
			// A group is shown when it is editable or when the project already uses the feature.
			// For example, below Advanced with matrices present gives read-only true and visible
			// true; without matrices, the group is hidden.
			IsMatrixOptionsVisible = IsMatrixOptionsReadonly == false || hasMatrices == true;

			bool hasCodeSets = featureUsage?.HasCodeSets == true;
			IsCodeOptionsVisible = IsCodeOptionsReadonly == false || hasCodeSets == true;

			bool hasCashFlowScenarios = featureUsage?.HasCashFlowScenarios == true;
			IsCashFlowOptionsVisible = IsCashFlowOptionsReadonly == false || hasCashFlowScenarios == true;

			bool hasMetrics = featureUsage?.HasMetrics == true;
			IsMetricOptionsVisible = IsMetricOptionsReadonly == false || hasMetrics == true;

			// Analysis has no usage check, so below Advanced it is always hidden.
			IsAnalysisOptionsVisible = IsAnalysisOptionsReadonly == false;
		}

		/// <summary>
		/// This exposes the inherited IsValid through the IAmAOptionsViewModel interface.
		/// </summary>
		bool IAmAOptionsViewModel.IsValid()
		{
			return IsValid();
		}
	}
}
