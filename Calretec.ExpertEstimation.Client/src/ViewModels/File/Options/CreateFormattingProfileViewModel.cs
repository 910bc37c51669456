/*
 * Backs a popup that asks for the name of a new formatting profile. The name is checked by the
 * data-annotation attributes on NewProfileName and by the static ValidateName, which asks the
 * client event broker whether the name is already taken. Each change to the name also re-raises
 * CanCreate, so the Create action's enabled state follows validation. Create sets
 * CompletedSuccessfully and closes the screen; Cancel closes it and leaves that flag alone.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq.Expressions;
using Caliburn.Micro;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Results;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Client.ViewModels.File.Options
{
	using Resources = Calretec.ExpertEstimation.Client.Properties.Resources;
	public class CreateFormattingProfileViewModel : PopupViewModel
	{
		public delegate CreateFormattingProfileViewModel Factory();

		private FormattingProfileViewModel[] _knownProfiles;
		private string _newProfileName = "New Profile";

		public CreateFormattingProfileViewModel(IClientEventBroker clientEventBroker, ISecurityProvider securityProvider) : base(clientEventBroker, securityProvider)
		{
			DisplayName = "Create Formatting Profile";
		}

		public override IEnumerable<IResult> Initialize()
		{
			ReevaluateDirtyBindingOnValidation = true;
			IsReady = true;

			return base.Initialize();
		}

		public void SetKnownProfiles(FormattingProfileViewModel[] formattingProfiles)
		{
			_knownProfiles = formattingProfiles;
		}

		/// <summary>Gets/Sets the name of the new profile.  Must be unique and at most 255 characters.</summary>
		[CustomValidation(typeof(CreateFormattingProfileViewModel), nameof(ValidateName))]
		[Required]
		[StringLength(255)]
		public string NewProfileName
		{
			get => _newProfileName;
			set
			{
				// The comparison is ordinal, so a change of case alone counts as a change. For
				// example, "Profile" to "profile" stores the new value and raises both
				// notifications.
				if (string.Equals(_newProfileName, value, System.StringComparison.Ordinal))
				{
					return;
				}

				_newProfileName = value;
				NotifyOfPropertyChange();
				// CanCreate is computed and has no setter, so it must be re-raised here. Without
				// this, the bound Create action would keep its old enabled state.
				NotifyOfPropertyChange(() => CanCreate);
			}
		}

		/// <summary>Gets whether the user can create a profile.</summary>
		public bool CanCreate => IsValid();

		/// <summary>Confirms the creation of a new formatting profile and closes the screen.</summary>
		public IEnumerable<IResult> Create()
		{
			// This flag is the only thing that sets Create apart from Cancel once the screen has
			// closed.
			CompletedSuccessfully = true;
			yield return Close.Screen(this);
		}

		/// <summary>Closes the screen without creating anything.</summary>
		public IEnumerable<IResult> Cancel()
		{
			yield return Close.Screen(this);
		}

		/// <summary>Validates a Formatting Profile Name.</summary>
		/// <param name="name"> The profile name.  </param>
		/// <param name="context"> The context. </param>
		public static ValidationResult ValidateName(string name, ValidationContext context)
		{
			// The method is static, so the view model comes from the validation context. Any other
			// object instance fails with a generic message.
			if (!(context.ObjectInstance is CreateFormattingProfileViewModel model))
			{
				return new ValidationResult("The item model cannot be validated.");
			}

			// A null or empty name returns the resource's required-name error before any broker
			// request is made.
			if (string.IsNullOrEmpty(name) || name.Length < 1)
			{
				return new ValidationResult(Resources.NameRequiredError);
			}

			FormattingProfileNameExistsClientRequest formattingProfileNameExistsClientRequest = new FormattingProfileNameExistsClientRequest(name, null);
			// The answer comes back on the same request object, so NameExists must be read only
			// after publishing.
			model.ClientEventBroker.PublishClientRequest(formattingProfileNameExistsClientRequest, true);

			if (formattingProfileNameExistsClientRequest.NameExists)
			{
				return new ValidationResult(Resources.NameNotUniqueError, new[] { "Name" });
			}

			return ValidationResult.Success;
		}
	}
}
