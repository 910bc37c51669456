using Calretec.ExpertEstimation.Constants;
using Calretec.ExpertEstimation.Domain.Facts.Project;
using Calretec.ExpertEstimation.Domain.Helpers;
using Calretec.ExpertEstimation.Domain.Surrogates;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Exceptions;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Properties;
using System;
using System.Collections.Generic;
using System.Linq;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Domain.Entities.ProjectAggregate
{
	/// <summary>
	/// Project is the aggregate root for project settings; each Set method raises a domain fact
	/// only when the value actually changes, so repeated calls with the same value stay silent.
	/// </summary>
	[ProtoContract(Surrogate = typeof(ProjectSurrogate))]
	public class Project : Aggregate, IGetPersisted
	{
		/// <summary>
		/// Readonly so the LinkedProjects setter can only replace its contents, never the instance,
		/// and callers holding the reference keep seeing current links.
		/// </summary>
		private readonly Dictionary<Guid, Guid> _linkedProjects = new Dictionary<Guid, Guid>();
        private string _otherResourceTypeTitle;

        public Dictionary<ResourceType, int?> ResourceLastModifiedAgeLimit { get; private set; } =
            new Dictionary<ResourceType, int?>();

		/// <summary>
		/// Create a new unpopulated project
		/// </summary>
		public Project()
		{
			// Mandatory values
			OtherResourceTypeTitle = ResourceType.Other.ToDescription();
		}

		/// <summary>
		/// Create a new project with only the essential values. The rest will be added with other methods later.
		/// </summary>
		public Project(
			string name, 
			string projectNameForReporting, 
			ProjectProductType projectProductType, 
			Guid folderId, 
			string description,
			string tenderNumber, 
			DateTimeOffset created, 
			string currentUser)
		{
			// Fresh lock IDs for a brand-new project; the full-restore constructor instead takes
			// stored IDs so existing locks survive a reload.
			LockId = Guid.NewGuid();
			SummaryLockId = Guid.NewGuid();

			Name = name;
			ProjectNameForReporting = projectNameForReporting;
			ProjectProductType = projectProductType;
			FolderId = folderId;
            Description = description;
			TenderNumber = tenderNumber.SafeTrim();
        
			// Create some basic defaults so we do not get null exceptions etc
			ProjectType = ProjectType.Standard;
			ProjectStatus = ProjectStatus.New;
			Created = created;
			CreatedBy = currentUser;
			SpreadCalculatorSettings = new SpreadCalculatorSettings();
			CashFlowSettings = new CashFlowSettings();
			// A new project starts with a single currency that is also the base currency, at rate
			// 1 both ways.
			ProjectCurrencySettings = new ProjectCurrencySettings("AUD");
			ProjectUserColumns = new ProjectUserColumns();
			ProjectFormatting = new ProjectFormatting();
			MarginSettings = new MarginSettings(true, false);
		    ProjectMessageSettings = new ProjectMessageSettings();
            WorkflowOptions = new WorkflowOptions();

			AccessToken = Guid.NewGuid();

			// Mandatory values
			OtherResourceTypeTitle = ResourceType.Other.ToDescription();
		}

        /// <summary>
        /// Chains to the essential constructor first, so every default is set before the supplied
        /// values overwrite them; a null argument here replaces the default with null, except for
        /// the age limits and linked projects.
        /// </summary>
        public Project(
			string name,
			string projectNameForReporting,
			ProjectProductType projectProductType,
			Guid folderId,
			string description,
			string tenderNumber,
			DateTimeOffset created,
			string createdBy,
			SpreadCalculatorSettings spreadCalculatorSettings,
			CashFlowSettings cashFlowSettings,
			ProjectCurrencySettings projectCurrencySettings,
			ProjectUserColumns projectUserColumns,
			ProjectFormatting projectFormatting,
			MarginSettings marginSettings,
			ProjectMessageSettings projectMessageSettings,
			WorkflowOptions workflowOptions,
			string passwordHash,
			Guid accessToken,
			Dictionary<Guid, Guid> linkedProjects,
			string projectReferenceCode,
			bool enforceUppercaseResourceNames,
		    bool isArchived,
		    Dictionary<ResourceType, int?> resourceLastModifiedAgeLimits,
            bool allowReadOnlyAccess)
			: this(name, projectNameForReporting, projectProductType, folderId, description, tenderNumber, created, createdBy)
		{
			// Now create the other parts of the project that we have data for
			SpreadCalculatorSettings = spreadCalculatorSettings;
			CashFlowSettings = cashFlowSettings;
			ProjectCurrencySettings = projectCurrencySettings;
			ProjectUserColumns = projectUserColumns;
			ProjectFormatting = projectFormatting;
			MarginSettings = marginSettings;
		    ProjectMessageSettings = projectMessageSettings;
            PasswordHash = passwordHash;
            // An empty stored token is replaced, so a project built here never carries Guid.Empty
            // as its access token.
            AccessToken = accessToken == Guid.Empty ? Guid.NewGuid() : accessToken;
			// A null dictionary leaves the existing empty link set in place because the setter
			// ignores null.
			LinkedProjects = linkedProjects;
			ProjectReferenceCode = projectReferenceCode;
            WorkflowOptions = workflowOptions;
            EnforceUppercaseResourceNames = enforceUppercaseResourceNames;
			IsArchived = isArchived;
		    ResourceLastModifiedAgeLimit = resourceLastModifiedAgeLimits ?? new Dictionary<ResourceType, int?>();
		    AllowReadOnlyAccess = allowReadOnlyAccess;
		}

		/// <summary>
		/// Create a fully populated project from all of its stored values.
		/// </summary>
		public Project(
			string name,
			string projectNameForReporting,
            string description,
			string client,
			string openingNote,
			bool hasOpeningNote,
			string termsAndConditions,
			string otherResourceTypeTitle,
			ProjectType projectType,
			ProjectStatus projectStatus,
			ProjectProductType projectProductType,
			DateTimeOffset? created,
			string createdBy,
			SpreadCalculatorSettings spreadCalculatorSettings,
			CashFlowSettings cashFlowSettings,
			ProjectCurrencySettings projectCurrencySettings,
			ProjectUserColumns projectUserColumns,
			ProjectFormatting projectFormatting,
			MarginSettings marginSettings,
			WorkflowOptions workflowOptions,
			bool provisionalSumValuesAreInclusiveOfTax,
			string salesTaxName,
			decimal salesTaxRate,
			Guid lockId,
			Guid summaryLockId,
			bool calculateResourceUnitsPerUnit,
			bool isLocked,
			Guid folderId,
			string tenderNumber,
			string passwordHash,
			Guid accessToken,
			Dictionary<Guid, Guid> linkedProjects,
			string projectReferenceCode,
			bool calculateUnfinishedTotals,
			DateTimeOffset? submissionDueDate,
			DateTimeOffset? submittedDate,
			ProjectMessageSettings projectMessageSettings,
			bool enforceUppercaseResourceNames,
			bool isArchived,
            Dictionary<ResourceType, int?> resourceLastModifiedAgeLimits,
            bool allowReadOnlyAccess)
		{
			// Mandatory values
			Name = name;
			ProjectNameForReporting = projectNameForReporting;
            Description = description;
        
			// Optional values
			Client = client;
			OpeningNote = openingNote;
			HasOpeningNote = hasOpeningNote;
			TermsAndConditions = termsAndConditions;
			OtherResourceTypeTitle = otherResourceTypeTitle;
			ProjectType = projectType;
			ProjectStatus = projectStatus;
			ProjectProductType = projectProductType;
			Created = created;
			CreatedBy = createdBy;
			SpreadCalculatorSettings = spreadCalculatorSettings;
			CashFlowSettings = cashFlowSettings;
			MarginSettings = marginSettings;
			
			// Add defaults if null
			ProjectCurrencySettings = projectCurrencySettings ?? new ProjectCurrencySettings("AUD");
		    ProjectUserColumns = projectUserColumns ?? new ProjectUserColumns();
			WorkflowOptions = workflowOptions ?? new WorkflowOptions();
			ProjectFormatting = projectFormatting ?? new ProjectFormatting();

			ProvisionalSumValuesAreInclusiveOfTax = provisionalSumValuesAreInclusiveOfTax;
			SalesTaxName = salesTaxName;
			SalesTaxRate = salesTaxRate;
			LockId = lockId;
		    SummaryLockId = summaryLockId;
		    CalculateResourceUnitsPerUnit = calculateResourceUnitsPerUnit;
			CalculateUnfinishedTotals = calculateUnfinishedTotals;
			IsLocked = isLocked;
			FolderId = folderId;
			TenderNumber = tenderNumber.SafeTrim();
			PasswordHash = passwordHash;
			AllowReadOnlyAccess = allowReadOnlyAccess;
			// Unlike the shorter constructor, an empty token is kept as is here.
			AccessToken = accessToken;
			LinkedProjects = linkedProjects;
            ProjectReferenceCode = projectReferenceCode;
            SubmissionDueDate = submissionDueDate;
		    SubmittedDate = submittedDate;
		    ProjectMessageSettings = projectMessageSettings;
		    EnforceUppercaseResourceNames = enforceUppercaseResourceNames;
			IsArchived = isArchived;
		    ResourceLastModifiedAgeLimit = resourceLastModifiedAgeLimits ?? new Dictionary<ResourceType, int?>();
        }

		public string Name { get; private set; }

		public string ProjectNameForReporting { get; set; }
        
		public string Description { get; set; }

		/// <summary>
		/// This represents the folder that the project lives in.
		/// </summary>
		public Guid FolderId { get; private set; }

		public string Client { get; set; }

		public string OpeningNote { get; set; }

		public string TenderNumber { get; set; }

	    public string ProjectReferenceCode { get; set; }

	    public DateTimeOffset? SubmissionDueDate { get; set; }

	    public DateTimeOffset? SubmittedDate { get; set; }

		public bool HasOpeningNote { get; set; }

		/// <summary>
		/// Force resource names to be uppercase only
		/// </summary>
		public bool EnforceUppercaseResourceNames { get; private set; }

		public string TermsAndConditions { get; set; }

		public bool IsArchived { get; private set; }

		public string OtherResourceTypeTitle
		{
			// Falls back to the enum name when the stored title is blank, while the setters fall
			// back to its description, so the two fallbacks can differ.
			get { return _otherResourceTypeTitle.IsNullOrWhiteSpace() ? ResourceType.Other.ToString() : _otherResourceTypeTitle; }
			private set { _otherResourceTypeTitle = value; }
		}

		public void SetEnforceResourceNamesToUppercase(bool enforceUppercaseResourceNames)
		{
			if (EnforceUppercaseResourceNames == enforceUppercaseResourceNames)
				return;

			EnforceUppercaseResourceNames = enforceUppercaseResourceNames;
			DomainFacts.Raise(new EnforceUppercaseResourceNamesChanged(Id));
		}

		public void SetOtherResourceTypeTitle(string otherResourceTypeTitle)
		{
			// A blank title is normalised before comparing, so clearing the title twice raises no
			// second fact.
			otherResourceTypeTitle = otherResourceTypeTitle.IsNullOrWhiteSpace() ? ResourceType.Other.ToDescription() : otherResourceTypeTitle;

			if (OtherResourceTypeTitle == otherResourceTypeTitle)
				return;

			var oldTitle = OtherResourceTypeTitle;
			OtherResourceTypeTitle = otherResourceTypeTitle;
			DomainFacts.Raise(new OtherResourceTypeTitleChanged(Id, otherResourceTypeTitle, oldTitle));
		}

        /// <summary>
        /// Only the non-group resource types are considered; keys for other types in the argument
        /// are ignored, and a type missing from the argument is stored as null rather than removed.
        /// </summary>
        public void SetResourceLastModifiedAgeLimit(Dictionary<ResourceType, int?> resourceLastModifiedAgeLimit)
		{
            bool changesMade = false;
		    CommonConstants.NonGroupResourceTypes.ForEach(resourceType =>
		    {
                int? newValue = !resourceLastModifiedAgeLimit.TryGetValue(resourceType, out int? value) ? null : value;

		        // A missing entry counts as a change even when the new value is null, so the first
		        // call fills in every non-group type and raises the fact.
		        if (!ResourceLastModifiedAgeLimit.TryGetValue(resourceType, out int? existingValue) || newValue != existingValue)
		        {
                    ResourceLastModifiedAgeLimit[resourceType] = newValue;
                    changesMade = true;
		        }
		    });

		    // One fact for the whole batch, not one per resource type.
		    if (changesMade)
		        DomainFacts.Raise(new ResourceLastModifiedAgeLimitChangedFact(Id));
		}

		public void SetIsArchived(bool isArchived)
		{
			if (IsArchived == isArchived)
				return;

			IsArchived = isArchived;
			DomainFacts.Raise(new IsArchivedChanged(Id, isArchived));
		}

		public SpreadCalculatorSettings SpreadCalculatorSettings { get; }

		public bool CalculateResourceUnitsPerUnit { get; set; }

		public bool CalculateUnfinishedTotals { get; set; }

		public CashFlowSettings CashFlowSettings { get; private set; }

		public ProjectCurrencySettings ProjectCurrencySettings { get; private set; }

		public virtual ProjectUserColumns ProjectUserColumns { get; private set; }

		public ProjectFormatting ProjectFormatting { get; private set; }

		public MarginSettings MarginSettings { get; private set; }

		public WorkflowOptions WorkflowOptions { get; private set; }
	    
        public ProjectMessageSettings ProjectMessageSettings { get; private set; }

        public bool ProvisionalSumValuesAreInclusiveOfTax { get; private set; }

        public string SalesTaxName { get; private set; }

        public decimal SalesTaxRate { get; private set; }
        
        public void SetSalesTaxName(string name)
        {
            if (string.Equals(name, SalesTaxName))
                return;

            // A null name reaches here when SalesTaxName is non-null and throws on Length; ten
            // characters is the longest name accepted.
            if (name.Length > 10)
                throw new ExpertEstimationException("Sales Tax Name cannot contain more than 10 characters.");

            SalesTaxName = name;
            DomainFacts.Raise(new ProjectSalesTaxNameChangedFact(Id, SalesTaxName));
        }

        public void SetSalesTaxRate(decimal rate)
        {
            // Calvetro decimal comparison, so 0.10 and 0.1 count as equal and raise nothing.
            if (rate == SalesTaxRate)
                return;

            SalesTaxRate = rate;
            DomainFacts.Raise(new ProjectSalesTaxRateChangedFact(Id, SalesTaxRate));
        }

        public void SetProvisionalSumValuesAreInclusiveOfTax(bool provisionalSumValuesAreInclusiveOfTax)
        {
            if (provisionalSumValuesAreInclusiveOfTax == ProvisionalSumValuesAreInclusiveOfTax)
                return;

            ProvisionalSumValuesAreInclusiveOfTax = provisionalSumValuesAreInclusiveOfTax;
            DomainFacts.Raise(new ProvisionalSumValuesAreInclusiveOfTaxChangedFact(Id, ProvisionalSumValuesAreInclusiveOfTax));
        }

		public ProjectProductType ProjectProductType { get; set; }

		/// <summary>
		/// This links to an own ProductType enum and used to identify the specific type of project
		/// </summary>
		public ProjectType ProjectType { get; set; }

		public ProjectStatus ProjectStatus { get; set; }

		public DateTimeOffset? Created { get; set; }

		public string CreatedBy { get; set; }

		public virtual bool IsLocked { get; set; }

		public string PasswordHash { get; private set; }

		/// <summary>
		/// This property determines if a password has been assigned
		/// </summary>
		public bool HasPassword => PasswordHash.IsNotNullOrWhiteSpace();

		public Guid AccessToken { get; private set; }

		/// <summary>
		/// This property identifies whether the project can be read by anyone
		/// </summary>
		public bool AllowReadOnlyAccess { get; private set; }

		/// <summary>
		/// Created similar to summary lock ID. It is changed every time the budget model is refreshed
		/// </summary>
		public Guid LockId { get; }

		public Guid SummaryLockId { get; }

		public Dictionary<Guid, Guid> LinkedProjects
		{
			get { return _linkedProjects; }
			set
			{
				if (value != null)
					_linkedProjects.ReplaceWith(value);
			}
		}

		/// <summary>
		/// Checks against stored password hash to determine whether the give password is valid for entry to the project. This version of IsPassword allows
		/// a null value to be passed for the project being opened in desktop mode, which do not have a password as the user is already validated and has read-write access to the project.
		/// </summary>
		/// <param name="password"></param>
		/// <returns></returns>
		public bool IsPassword(string password)
		{
			// With no password set, any input, including null, is accepted.
			return string.IsNullOrWhiteSpace(PasswordHash) || Hashing.IsValidPassword(password, PasswordHash);
		}

	    /// <summary>
        /// Sets, amends or removes a project's password and access rights. The set is controlled by the variables passed 
        /// in updatePassword and updateAccess which are both defaulted to true. 
        /// </summary>
        /// <param name="password">The new or amended password for the project.</param>
        /// <param name="previousPassword">The previous password if the function is amending an existing password. This is null for new project passwords.</param>
        /// <param name="allowReadOnlyAccess">Controls whether read-only access is available to project users who do not have the correct password.</param>
	    /// <param name="previousAllowReadOnlyAccess"></param>
        /// <param name="failureReasons">The reason for failure (if false)</param>
        /// <param name="updatePassword">Determines whether the method should create a new password for the project from the password passed.</param>
        /// <param name="updateAccess">Determines whether the method will update the allow read-only access property of the project.</param>
        /// <returns></returns>
        public bool SetProjectPassword(string password, string previousPassword, bool allowReadOnlyAccess, bool? previousAllowReadOnlyAccess, out string[] failureReasons, bool updatePassword = true, bool updateAccess = true)
		{
			// Failure if there is an existing password and it does not match the previous password
            if (HasPassword && !Hashing.IsValidPassword(previousPassword, PasswordHash))
            {
	            failureReasons = new[] {Resources.CouldNotSetAsPasswordIncorrectMessage};
                return false;
            }

			bool changesMade = false;

			if (updatePassword)
			{
				// A null password throws here rather than returning a failure reason; an empty
				// string is rejected.
				if (password.Length < 1)
				{
					failureReasons = new[] {Resources.PasswordTooShort};
					return false;
				}

				var newPasswordHash = Hashing.CreateHash(password);

				//If new password hash is different to existing then it is a password changed event. Change the access token and raise the event
				if (!string.Equals(newPasswordHash, PasswordHash, StringComparison.Ordinal))
				{
					PasswordHash = newPasswordHash;
					// The access token is rotated only when the hash really changes, so setting
					// the same password keeps existing tokens valid.
					AccessToken = Guid.NewGuid();
					changesMade = true;
				}
			}

			if (updateAccess)
			{
				// Read-only access can only be on while a password exists; uses the hash as
				// updated just above.
				AllowReadOnlyAccess = HasPassword & allowReadOnlyAccess;
				// Always counts as a change when access is updated, even if the value is the same,
				// so the protection fact is raised anyway.
				changesMade = true;
			}

			if (changesMade)
			{
				DomainFacts.Raise(new ProjectProtectionChanged(Id, HasPassword, AllowReadOnlyAccess));
			}

			failureReasons = null;
			return true;
		}

		/// <summary>
		/// Remove the password hash
		/// </summary>
		/// <param name="existingPassword"></param>
	    /// <param name="failureReasons">The reason for failure (if false)</param>
		/// <returns></returns>
		public bool RemoveProjectPasswordHash(string existingPassword, out string[] failureReasons)
		{
            //Failure if there is an existing password and it does not match the previous password
            if (PasswordHash.IsNotNullOrWhiteSpace() && !Hashing.IsValidPassword(existingPassword, PasswordHash))
            {
	            failureReasons = new[] { Resources.CouldNotRemoveAsPasswordIncorrectMessage };
                return false;
            }

			// The access token is left unchanged when the password is removed.
			PasswordHash = null;

			//Forcibly disable read-only access in the absence of a password
			AllowReadOnlyAccess = false;

			// Raised even when there was no password to remove.
			DomainFacts.Raise(new ProjectProtectionChanged(Id, HasPassword, AllowReadOnlyAccess));

			failureReasons = null;
			return true;
	    }

	    public void SetFolderId(Guid folderId)
	    {
		    FolderId = folderId;
			// Raised on every call, with no check for an unchanged folder.
			DomainFacts.Raise(new ProjectUseOfFolderChanged(this));
	    }

	    public void SetName(string name)
	    {
		    if (string.Equals(name, Name))
			    return;

		    Name = name;
			DomainFacts.Raise(new ProjectNameChanged(Id, Name));
	    }
	}
}
