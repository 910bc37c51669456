/*
 * Keeps a client-side snapshot of the open project: its properties, feature-usage totals, policies
 * and save points. It also turns incoming server messages into client messages for the views.
 * LoadProjectInformation fills the snapshot from a ProjectInformationDto and queries the
 * save-point service, while ResetProjectInformation empties it. After a load, each Handle method
 * updates one slice of that state and publishes through the client event broker, most often by
 * re-sending a UsabilityUpdatedClientMessage built from FeatureUsageTotals, the edition and the
 * lock flag. Handlers that write FeatureUsageTotals without a null check rely on a load having run
 * first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Caliburn.Micro;
using Calretec.ExpertEstimation.ClientInfrastructure.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.CashFlow.CashFlowScenarios;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.Calculations;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.Matrices;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.Metrics;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.ProjectProperties;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.ProjectSavePoints;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.ProjectSummary;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.Project;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.Project.ProjectSavePoints;

using Calretec.ExpertEstimation.Dtos.ProjectInformation.Query;
using Calretec.ExpertEstimation.Dtos.ProjectManagement;
using Calretec.ExpertEstimation.Dtos.ProjectPolicies;
using Calretec.ExpertEstimation.Dtos.Projects;
using Calretec.ExpertEstimation.Dtos.ProjectSavePoints.Query;
using Calretec.ExpertEstimation.Dtos.ProjectSavePoints;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.FeatureToggling;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Calretec.ExpertEstimation.WebServices.Messages;
using Calretec.ExpertEstimation.WebServices.Messages.CostSchedule;
using Calretec.ExpertEstimation.WebServices.Messages.ProjectMessages;
using Calretec.ExpertEstimation.WebServices.Messages.ProjectNote;
using Calretec.ExpertEstimation.WebServices.Messages.ProjectPolicies;
using Calretec.ExpertEstimation.WebServices.Messages.ProjectSavePoints;
using Calretec.ExpertEstimation.WebServices.Messages.Resource;
using Calretec.ExpertEstimation.WebServices.Messages.ResourceCalculationTemplates;
using Calretec.ExpertEstimation.WebServices.Messages.SubcontractorComparisons;
using Calretec.ExpertEstimation.WebServices.Messages.TakeOffs;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Providers
{
    /// <summary>
    /// One shared holder of project state, acting both as the read side used by views and as the
    /// subscriber for every message type listed. Its properties change only through the load, reset
    /// and Handle methods, so their values are only as fresh as the last message received.
    /// </summary>
    public class CurrentProjectInformationProvider : ICurrentProjectInformationProvider,
        IHandle<SellRateModeUpdateMessage>, IHandle,
        IHandle<MatrixCountChangedClientMessage>, 
        IHandle<ResourceCalculationTemplateCountChangedMessage>,
        IHandle<SpreadGroupsUpdatedMessage>, 
        IHandle<DirectParentChildUpdateMessage>,
        IHandle<OverheadParentChildUpdateMessage>,
        IHandle<ProjectPropertiesUpdatedMessage>,
        IHandle<OverheadAllocationsUpdatedMessage>,
        IHandle<ResourceTemplatesUsageMessage>,
        IHandle<ProjectLockedChangedMessage>,
        IHandle<ProjectProtectionChangeMessage>,
        IHandle<ProjectPolicyCreatedMessage>,
        IHandle<CashFlowScenarioOptionsUpdatedClientMessage>,
        IHandle<ProjectPoliciesRemovedMessage>,
        IHandle<ProjectNoteUpdatedMessage>,
        IHandle<ScheduleItemQuestionDefinesUpdatedMessage>,
        IHandle<GroupResourceQuestionDefinesUpdatedMessage>,
        IHandle<SubcontractorComparisonsCountChangedMessage>,
        IHandle<TakeOffSetsCountChangedMessage>, 
        IHandle<CashFlowScenariosCountChangedClientMessage>,
        IHandle<CodeSetsAddedOrRemovedClientMessage>, 
        IHandle<CalculationStatusChangedMessage>,
        IHandle<CalculationErrorMessage>,
        IHandle<ProjectCalculatedMessage>,
        IHandle<CalculationDeferredMessage>,
        IHandle<ProjectMessagesChangedMessage>,
        IHandle<ProjectSalesTaxRateUpdatedMessage>, 
        IHandle<ProjectSalesTaxNameUpdatedMessage>,
        IHandle<ProjectProvisionalSumValuesAreInclusiveOfTaxChangedMessage>,
        IHandle<ProjectSavePointCreatedMessage>,
        IHandle<ProjectSavePointDeletedMessage>, 
        IHandle<ProjectSavePointNamesChangedMessage>,
        IHandle<ProjectSavePointDescriptionsChangedMessage>,
        IHandle<ProjectFolderUsageUpdateMessage>,
        IHandle<CheckCostEstimatesAreReadOnlyChangedMessage>,
        IHandle<FinishedCostEstimatesAreReadOnlyChangedMessage>,
        IHandle<ScheduleItemManagedDefinesUpdatedMessage>,
        IHandle<EstimatedCostsUpdatedMessage>,
        IHandle<ProjectMarginsUpdatedMessage>,
        IHandle<ProjectRecalculatedMessage>,
        IHandle<WebServices.Messages.ProjectMargins.RiskAndOpportunitiesUpdatedMessage>

    {
        private readonly IProductEditionProvider _editionProvider;
        private readonly ICurrentProject _currentProject;
        private readonly IClientEventBroker _clientEventBroker;
        private readonly IProjectSavePointsQueryService _projectSavePointsQueryService;
        // Builds a ProjectSavePointDataModel from a save-point DTO; used both for the initial load
        // and for each newly created save point.
        private readonly ProjectSavePointDataModel.Factory _savePointModelFactory;

        // Backing lists for policies and save points; they are only exposed as ToArray copies, so
        // callers never change them directly.
        private readonly List<ProjectPolicyModel> _projectPolicies;
        private readonly List<ProjectSavePointDataModel> _projectSavePoints;

        // Both lists start empty, so ProjectPolicies and ProjectProjectSavePoints return empty
        // arrays until a load or a create message fills them.
        public CurrentProjectInformationProvider(IProductEditionProvider editionProvider, ICurrentProject currentProject, IClientEventBroker clientEventBroker,
            IProjectSavePointsQueryService projectSavePointsQueryService, ProjectSavePointDataModel.Factory savePointModelFactory)
        {
            _editionProvider = editionProvider;
            _currentProject = currentProject;
            _clientEventBroker = clientEventBroker;
            _projectSavePointsQueryService = projectSavePointsQueryService;
            _savePointModelFactory = savePointModelFactory;

            _projectPolicies = new List<ProjectPolicyModel>();
            _projectSavePoints = new List<ProjectSavePointDataModel>();
        }

        public Guid ProjectId { get; private set; }

        public Guid FolderId { get; private set; }
        
        public string ProjectName { get; private set; }

        public string ProjectNameForReporting { get; private set; }

        public string Description { get; private set; }
        
        public string Client { get; private set; }
        
        public string TenderNumber { get; private set; }
        
        public string ProjectReferenceCode { get; private set; }

        public ProjectStatus ProjectStatus { get; private set; }
        
        public DateTimeOffset? Created { get; private set; }

        public bool CalculateUnfinishedTotals { get; private set; }

        public bool CheckCostEstimatesAreReadOnly { get; private set; }

        public bool FinshedCostEstimatesAreReadOnly { get; private set; }

        public bool EnforceUpperCaseResourceNames { get; private set; }

        public byte[] ProjectNote { get; private set; }

        public FeatureUsageTotalsDto FeatureUsageTotals { get; private set; }

        // Read from the edition provider on every access rather than stored, so each usability
        // message carries the edition current at that moment.
        public Editions CurrentEdition => _editionProvider.GetEdition();

        public bool IsProjectLocked { get; private set; }

        public string TaxName { get; private set; }

        public decimal TaxRate { get; private set; }

        public bool ProvisionalSumValuesAreInclusiveOfTax { get; private set; }
        
        public bool IsProtected { get; private set; }

        public bool AllowReadOnlyAccess { get; private set; }

        // Delegates to the current project rather than holding its own copy; SetProtectedStatus
        // reads it when building its message.
        public bool IsOpenedReadOnly => _currentProject.IsOpenedReadOnly;

        // Returns a fresh array on each read, so a caller's copy does not change when later
        // messages add or remove policies.
        public ProjectPolicyModel[] ProjectPolicies => _projectPolicies.ToArray();

        public ProjectSavePointDataModel[] ProjectProjectSavePoints => _projectSavePoints.ToArray();

        // Set by LoadProjectSavePoints from the query response; if the service returns null the
        // previous value stays.
        public Guid ProjectSavePointsLockRecordId { get; private set; }

        // Uses the current project's own Id, not ProjectId; with no id, GetValueOrDefault yields
        // Guid.Empty.
        public ProjectSource CreateProjectSource() 
            => new ProjectSource(_currentProject.Id.GetValueOrDefault(), ProjectName);

        // Returns the snapshot to a no-project state: ids to Guid.Empty, text to null, status New,
        // tax rate zero, and both lists cleared. No client message is published here.
        public void ResetProjectInformation()
        {
            ProjectId = Guid.Empty;
            FolderId = Guid.Empty;
            ProjectName = null;
            ProjectNameForReporting = null;
            Description = null;
            Client = null;
            TenderNumber = null;
            ProjectReferenceCode = null;
            ProjectStatus = ProjectStatus.New;
            Created = null;
            TaxName = null;
            TaxRate = 0.0m;
            EnforceUpperCaseResourceNames = false;
            ProjectNote = null;
            IsProjectLocked = false;
            FeatureUsageTotals = null;

            _projectPolicies.Clear();
            _projectSavePoints.Clear();
        }

        // Copies the DTO into the properties first, then runs the helpers, some of which publish.
        // IsProjectLocked must be assigned before SetFeatureUsageTotals, because that helper's
        // usability message reads the lock flag.
        public void LoadProjectInformation(ProjectInformationDto projectInformation)
        {
            ProjectId = projectInformation.ProjectId;
            FolderId = projectInformation.FolderId;
            ProjectName = projectInformation.ProjectName;
            ProjectNameForReporting = projectInformation.ProjectNameForReporting;
            Description = projectInformation.ProjectDescription;
            Client = projectInformation.Client;
            TenderNumber = projectInformation.TenderNumber;
            ProjectReferenceCode = projectInformation.ProjectReferenceCode;
            ProjectStatus = projectInformation.ProjectStatus;
            Created = projectInformation.Created;
            ProjectNote = projectInformation.ProjectNote;
            TaxName = projectInformation.TaxName;
            TaxRate = projectInformation.TaxRate;
            ProvisionalSumValuesAreInclusiveOfTax = projectInformation.ProvisionalSumValuesAreInclusiveOfTax;
            EnforceUpperCaseResourceNames = projectInformation.EnforceUppercaseResourceNames;
            IsProjectLocked = projectInformation.IsProjectLocked;
            
            // Publishes CurrentProjectProtectionChangedClientMessage straight away, before
            // policies, save points and feature totals are loaded.
            SetProtectedStatus(projectInformation.IsProtected, projectInformation.AllowReadOnlyAccess);
            // Passing null policies makes the Select inside throw, so the DTO must carry a
            // collection, even if empty.
            LoadProjectPolicies(projectInformation.ProjectPolicies);
            // Makes its own service call instead of reading the DTO, so loading also costs a round
            // trip for save points.
            LoadProjectSavePoints();
            // A null FeatureUsageTotals throws here. The earlier properties, policies and save
            // points are then already replaced, but the three read-only flags and the title below
            // are not set.
            SetFeatureUsageTotals(projectInformation.FeatureUsageTotals);
            CalculateUnfinishedTotals = projectInformation.CalculateUnfinishedTotals;
            CheckCostEstimatesAreReadOnly = projectInformation.CheckCostEstimatesAreReadOnly;
            FinshedCostEstimatesAreReadOnly = projectInformation.FinishedCostEstimatesAreReadOnly;
            
            //[FB.889] NGMNG-19434 Populate the Title with the Project Definition.
            ClientConstants.PropertyDisplayTitles.OtherResourceTypeTitle = projectInformation.OtherResourceTypeTitle;
        }

        // Stores both flags together and always publishes, even if neither value changed; the
        // message also carries IsOpenedReadOnly from the current project.
        private void SetProtectedStatus(bool isProtected, bool allowReadOnlyAccess)
        {
            IsProtected = isProtected;
            AllowReadOnlyAccess = allowReadOnlyAccess;
            _clientEventBroker.PublishClientMessage(new CurrentProjectProtectionChangedClientMessage(_currentProject.Id, IsProtected, AllowReadOnlyAccess, IsOpenedReadOnly));
        }

        // Rejects null so FeatureUsageTotals holds the new DTO before the usability message is
        // sent; the handlers later mutate this same object in place.
        private void SetFeatureUsageTotals(FeatureUsageTotalsDto dto)
        {
            if (dto == null)
            {
                throw new ArgumentNullException(nameof(dto));
            }

            FeatureUsageTotals = dto;
            PublishUsabilityUpdateMessage();
        }

        // Replaces rather than merges: the list is cleared and rebuilt with one ProjectPolicyModel
        // per DTO, in input order.
        private void LoadProjectPolicies(IEnumerable<ProjectPolicyDto> projectPolicies)
        {
            _projectPolicies.Clear();
            _projectPolicies.AddRange(
                projectPolicies
                    .Select(p => new ProjectPolicyModel(p))
                    .ToArray());
        }

        // The list is cleared before the query, so a null response leaves no save points at all,
        // while keeping the previous lock record id.
        private void LoadProjectSavePoints()
        {
            _projectSavePoints.Clear();

            var response = _projectSavePointsQueryService.GetProjectSavePoints(new GetProjectSavePointsRequest());
            if (response == null)
            {
                return;
            }

            // The lock record id is taken even when the save-point collection turns out to be
            // empty, as the empty check comes after.
            ProjectSavePointsLockRecordId = response.ProjectSavePointsInfo.LockRecordId;

            if (response.ProjectSavePointsInfo.ProjectSavePoints.IsNullOrEmpty())
            {
                return;
            }

            // The factory result is materialised with ToArray before AddRange, so every model is
            // built before the list changes.
            var savePoints = response.ProjectSavePointsInfo.ProjectSavePoints
                .Select(dto => _savePointModelFactory(dto))
                .ToArray();

            _projectSavePoints.AddRange(savePoints);
        }

        // Does nothing until FeatureUsageTotals is set. Handlers that call it before a load
        // therefore update nothing visible.
        private void PublishUsabilityUpdateMessage()
        {
            if (FeatureUsageTotals != null)
            {
                _clientEventBroker.PublishClientMessage(new UsabilityUpdatedClientMessage(FeatureUsageTotals, CurrentEdition, IsProjectLocked));
            }
        }

        // Publishes the lock change first, then the usability message, which now carries the new
        // IsProjectLocked value.
        public void Handle(ProjectLockedChangedMessage message)
        {
            IsProjectLocked = message.IsLocked;
            _clientEventBroker.PublishClientMessage(new ProjectLockedChangedClientMessage());
            PublishUsabilityUpdateMessage();
        }

        // Replaces all project properties and the policy list from the message, then publishes the
        // full property set. The usability message goes last so it reflects the updated sell-rate
        // mode.
        [HandleInBackground]
        public void Handle(ProjectPropertiesUpdatedMessage message)
        {
            ProjectId = message.ProjectId;
            FolderId = message.FolderId;
            ProjectName = message.ProjectProperties.Name;
            ProjectNameForReporting = message.ProjectProperties.ProjectNameForReporting;
            Description = message.ProjectProperties.Description;
            Client = message.ProjectProperties.Client;
            TenderNumber = message.ProjectProperties.TenderNumber;
            ProjectReferenceCode = message.ProjectProperties.ProjectReferenceCode;
            ProjectStatus = message.ProjectProperties.ProjectStatus;
            Created = message.ProjectProperties.Created;
            CalculateUnfinishedTotals = message.ProjectCalculationSettings.CalculateUnfinishedTotals;
            EnforceUpperCaseResourceNames = message.ResourceProperties.EnforceUppercaseResourceNames;

            //[FB.889] NGMNG-19434 Populate the Title with the Project Definition
            if (ClientConstants.PropertyDisplayTitles.OtherResourceTypeTitle != message.ResourceProperties.OtherResourceTypeTitle)
            {
                ClientConstants.PropertyDisplayTitles.OtherResourceTypeTitle = message.ResourceProperties.OtherResourceTypeTitle;
                _clientEventBroker.PublishClientMessage(new OtherResourceTypeTitleChangedClientMessage());
            }

            LoadProjectPolicies(message.ProjectPolicies);

            // Before a load there are no totals to update; the sell-rate mode then arrives with
            // the DTO.
            if (FeatureUsageTotals != null)
            {
                FeatureUsageTotals.ResourceSellRateMode = message.ResourceProperties.CalculateResourceSellRateType;
            }

            // ToArray passes the listeners a copy of the message's policies at the moment of
            // publishing.
            _clientEventBroker.PublishClientMessage(
                new ProjectPropertiesUpdatedClientMessage(message.ProjectProperties, message.ResourceProperties,
                    message.ProjectCalculationSettings, message.ProjectFormattingProperties,
                    message.ProjectPolicies.ToArray()));

            PublishUsabilityUpdateMessage();
        }

        // Reduces the count to a flag: a count of 0 gives false and a count of 3 gives true.
        // Without totals loaded, the publish below sends nothing.
        public void Handle(MatrixCountChangedClientMessage message)
        {
            if (FeatureUsageTotals != null)
            {
                FeatureUsageTotals.HasMatrices = message.CurrentMatrixCount > 0;
            }
            PublishUsabilityUpdateMessage();
        }

        // The template-count client message is published before the flag is stored, so its
        // listeners run before the totals change.
        public void Handle(ResourceCalculationTemplateCountChangedMessage message)
        {
            _clientEventBroker.PublishClientMessage(new Events.Messages.ResourceCalculations.Calendars.ResourceCalculationTemplateCountChangedClientMessage());
            FeatureUsageTotals.HasResourceCalculationTemplates = message.HasTemplates;
            PublishUsabilityUpdateMessage();
        }

        public void Handle(SpreadGroupsUpdatedMessage message)
        {
            FeatureUsageTotals.HasSpreadGroups = message.HasSpreadGroups;
            PublishUsabilityUpdateMessage();
        }

        // Changes no state; it only re-sends the usability message from the current totals, whose
        // sell-rate mode is set by the properties handler.
        public void Handle(SellRateModeUpdateMessage message)
        {
            PublishUsabilityUpdateMessage();
        }

        // The indexer adds or overwrites the entry for this schedule item. The value is true when
        // the item now has at least one question define and false when the list is empty.
        public void Handle(ScheduleItemQuestionDefinesUpdatedMessage message)
        {
            FeatureUsageTotals.ScheduleItemQuestionDefines[message.CostScheduleItemId] = message.QuestionDefines.QuestionDefines.Any();
            PublishUsabilityUpdateMessage();
        }

        // Same pattern as the schedule-item defines, keyed by resource id: each resource keeps one
        // flag, replaced on every message.
        public void Handle(GroupResourceQuestionDefinesUpdatedMessage message)
        {
            FeatureUsageTotals.GroupResourceQuestionDefinesByResourceId[message.ResourceId] = message.QuestionDefines.QuestionDefines.Any();
            PublishUsabilityUpdateMessage();
        }

        // Flag per schedule item for managed defines, overwritten on each message; the item is set
        // to false rather than removed when no defines remain.
        public void Handle(ScheduleItemManagedDefinesUpdatedMessage message)
        {
            FeatureUsageTotals.ScheduleItemManagedDefines[message.CostScheduleItemId] = message.ManagedDefines.ManagedDefines.Any();
            PublishUsabilityUpdateMessage();
        }

        [HandleInBackground]
        public void Handle(DirectParentChildUpdateMessage message)
        {
            FeatureUsageTotals.HasDirectScheduleParentChild = message.ParentChildInUse;
            PublishUsabilityUpdateMessage();
        }

        public void Handle(OverheadParentChildUpdateMessage message)
        {
            FeatureUsageTotals.HasOverheadScheduleParentChild = message.ParentChildInUse;
            PublishUsabilityUpdateMessage();
        }

        public void Handle(OverheadAllocationsUpdatedMessage message)
        {
            FeatureUsageTotals.HasSpreadAllocations = message.HasOverheadAllocations;
            PublishUsabilityUpdateMessage();
        }

        // Usability and the templates-usage client message are published only when the flag actually changes.
        public void Handle(ResourceTemplatesUsageMessage message)
        {
            if (FeatureUsageTotals.HasResourceCalculationTemplatesUsed != message.AreUsed)
            {
                FeatureUsageTotals.HasResourceCalculationTemplatesUsed = message.AreUsed;
                PublishUsabilityUpdateMessage();
                _clientEventBroker.PublishClientMessage(new Events.Messages.Resources.ResourcesUseTemplatesClientMessage(message.AreUsed));
            }
        }

        // Ignores a policy whose PolicyDefinitionId is already present, so repeated create
        // messages keep one entry. No client message is published for policy changes.
        public void Handle(ProjectPolicyCreatedMessage message)
        {
            if (_projectPolicies.None(p => p.PolicyDefinitionId == message.Policy.PolicyDefinitionId))
            {
                _projectPolicies.Add(new ProjectPolicyModel(message.Policy));
            }
        }

        // Removes every local policy whose definition id is in the message; ids with no local
        // match are ignored.
        public void Handle(ProjectPoliciesRemovedMessage message)
        {
            _projectPolicies.Remove(p => message.PolicyIds.Contains(p.PolicyDefinitionId));
        }

        // Only the active scenario affects the escalation flag. An unchanged value returns early,
        // so no duplicate usability message is sent.
        public void Handle(CashFlowScenarioOptionsUpdatedClientMessage message)
        {
            if (!message.IsActiveScenario)
            {
                return;
            }

            if (FeatureUsageTotals.IsEscalationEnabled == message.IsEscalationEnabled)
            {
                return;
            }

            FeatureUsageTotals.IsEscalationEnabled = message.IsEscalationEnabled;
            PublishUsabilityUpdateMessage();
        }

        // The early return needs a stored note. While ProjectNote is null, every incoming note is
        // stored and both messages are published.
        public void Handle(ProjectNoteUpdatedMessage message)
        {
            if (ProjectNote != null && ProjectNote.Equals(message.ProjectNoteContent))
            {
                return;
            }

            ProjectNote = message.ProjectNoteContent;
            // A null note content clears HasProjectNote; any non-null content, even an empty
            // array, sets it.
            FeatureUsageTotals.HasProjectNote = ProjectNote != null;
            PublishUsabilityUpdateMessage();
            _clientEventBroker.PublishClientMessage(new ProjectNoteContentChangedClientMessage());
        }

        // Messages for other projects are dropped. When _currentProject.Id is null the comparison
        // is never equal, so nothing changes.
        public void Handle(ProjectProtectionChangeMessage message)
        {
            if (_currentProject == null || message.ProjectId != _currentProject.Id)
            {
                return;
            }
            
            SetProtectedStatus(message.IsProtected, message.AllowReadOnlyAccess);
        }

        // Updates and publishes only when the flag really changes.
        public void Handle(SubcontractorComparisonsCountChangedMessage message)
        {
            if (FeatureUsageTotals.HasSubcontractorComparisons != message.HasSubcontractorComparisons)
            {
                FeatureUsageTotals.HasSubcontractorComparisons = message.HasSubcontractorComparisons;
                PublishUsabilityUpdateMessage();
            }
        }

        public void Handle(TakeOffSetsCountChangedMessage message)
        {
            FeatureUsageTotals.HasTakeOffSets = message.HasTakeOffSets;
            PublishUsabilityUpdateMessage();
        }

        // Unlike most handlers here, these count and code-set handlers return early until
        // FeatureUsageTotals has been loaded.
        public void Handle(CashFlowScenariosCountChangedClientMessage message)
        {
            if (FeatureUsageTotals == null)
            {
                return;
            }

            // A scenario count of 0 gives false; any positive count gives true.
            FeatureUsageTotals.HasCashFlowScenarios = message.Count > 0;
            PublishUsabilityUpdateMessage();
        }

        public void Handle(MetricsCountChangedClientMessage message)
        {
            if (FeatureUsageTotals == null)
            {
                return;
            }

            FeatureUsageTotals.HasMetrics = message.Count > 0;
            PublishUsabilityUpdateMessage();
        }

        public void Handle(CodeSetsAddedOrRemovedClientMessage clientMessage)
        {
            if (FeatureUsageTotals == null)
            {
                return;
            }

            FeatureUsageTotals.HasCodeSets = clientMessage.HasCodeSets;
            PublishUsabilityUpdateMessage();
        }

        // Pure forwarders: these calculation handlers copy the server message's fields into the
        // matching client message and keep no state.
        [HandleInBackground]
        public void Handle(CalculationStatusChangedMessage message)
        {
            _clientEventBroker.PublishClientMessage(new CalculationStatusChangedClientMessage(message.CalculationType, message.CalculationStatus, message.SequenceNumber));
        }

        [HandleInBackground]
        public void Handle(CalculationErrorMessage message)
        {
            _clientEventBroker.PublishClientMessage(new ProjectCalculationErrorClientMessage(message.CalculationType));
        }

        [HandleInBackground]
        public void Handle(ProjectCalculatedMessage message)
        {
            _clientEventBroker.PublishClientMessage(new ProjectCalculatedClientMessage());
        }

        [HandleInBackground]
        public void Handle(ProjectMessagesChangedMessage message)
        {
            // Copies the counts into a new dictionary so the client message does not share the
            // server message's collection.
            var messageCountByLevel = message.ProjectMessageCountByLevel?.ToDictionary(k => k.Key, v => v.Value);
            // With no counts supplied, every ProjectMessageLevel value is mapped to zero, so
            // listeners always receive a key for each level.
            messageCountByLevel ??= Enum.GetValues(typeof(ProjectMessageTypes.ProjectMessageLevel)).Cast<ProjectMessageTypes.ProjectMessageLevel>()
                .ToDictionary(l => l, v => 0);

            _clientEventBroker.PublishClientMessage(new ProjectMessagesChangedClientMessage(messageCountByLevel));
        }

        // Each tax handler changes one value but publishes all three together, so listeners always
        // receive a complete tax snapshot.
        public void Handle(ProjectSalesTaxRateUpdatedMessage message)
        {
            TaxRate = message.NewSalesTaxRate;
            _clientEventBroker.PublishClientMessage(new TaxDataChangedClientMessage(TaxName, TaxRate, ProvisionalSumValuesAreInclusiveOfTax));
        }

        public void Handle(ProjectSalesTaxNameUpdatedMessage message)
        {
            TaxName = message.NewSalesTaxName;
            _clientEventBroker.PublishClientMessage(new TaxDataChangedClientMessage(TaxName, TaxRate, ProvisionalSumValuesAreInclusiveOfTax));
        }

        public void Handle(ProjectProvisionalSumValuesAreInclusiveOfTaxChangedMessage message)
        {
            ProvisionalSumValuesAreInclusiveOfTax = message.ProvisionalSumValuesAreInclusiveOfTax;
            _clientEventBroker.PublishClientMessage(new TaxDataChangedClientMessage(TaxName, TaxRate, ProvisionalSumValuesAreInclusiveOfTax));
        }

        public void Handle(CalculationDeferredMessage message)
        {
            _clientEventBroker.PublishClientMessage(new CalculationDeferredClientMessage(message.CalculationType));
        }

        // A save point whose Id is already held is ignored and no message is sent. This guards
        // against a create arriving after the same point came in through LoadProjectSavePoints.
        public void Handle(ProjectSavePointCreatedMessage message)
        {
            if (_projectSavePoints.Any(sp => sp.Id == message.NewProjectSavePoint.Id))
            {
                return;
            }

            var model = _savePointModelFactory(message.NewProjectSavePoint);
            _projectSavePoints.Add(model);

            _clientEventBroker.PublishClientMessage(new ProjectSavePointCreatedClientMessage(model.Id));
        }

        public void Handle(ProjectSavePointDeletedMessage message)
        {
            // The ids are put in a HashSet so each Contains check in the filter below is a hash
            // lookup.
            var removedSavePointIds = message.DeletedProjectSavePoints.Select(dto => dto.Id).ToHashSet();

            var toRemove = _projectSavePoints
                .Where(sp => removedSavePointIds.Contains(sp.Id))
                .ToArray();
            // When none of the deleted ids are held locally, nothing is removed or published.
            if (toRemove.None())
            {
                return;
            }

            _projectSavePoints.RemoveRange(toRemove);
            // Publishes the full set of ids from the message, not only those found locally. For
            // example, deleting A and B while only A is held removes A but announces both.
            _clientEventBroker.PublishClientMessage(new ProjectSavePointDeletedClientMessage(removedSavePointIds));
        }

        // Only save points named in the message are checked. The client message lists just the ids
        // whose UpdateName returned true, and is published even when that set is empty.
        public void Handle(ProjectSavePointNamesChangedMessage message)
        {
            var toUpdate = _projectSavePoints
                .Where(sp => message.ProjectSavePointsById.ContainsKey(sp.Id)).ToArray();

            var updated = new List<Guid>();

            foreach (ProjectSavePointDataModel savePoint in toUpdate)
            {
                if (savePoint.UpdateName(message.ProjectSavePointsById[savePoint.Id].Name))
                {
                    updated.Add(savePoint.Id);
                }
            }

            _clientEventBroker.PublishClientMessage(new ProjectSavePointNamesChangedClientMessage(updated.ToHashSet()));
        }

        // Mirrors the name handler for descriptions: it updates matching save points and publishes
        // the ids whose UpdateDescription returned true, possibly none.
        public void Handle(ProjectSavePointDescriptionsChangedMessage message)
        {
            var toUpdate = _projectSavePoints
                .Where(sp => message.ProjectSavePointsById.ContainsKey(sp.Id)).ToArray();
            var updated = new List<Guid>();

            foreach (ProjectSavePointDataModel savePoint in toUpdate)
            {
                if (savePoint.UpdateDescription(message.ProjectSavePointsById[savePoint.Id].Description))
                {
                    updated.Add(savePoint.Id);
                }
            }

            _clientEventBroker.PublishClientMessage(new ProjectSavePointDescriptionsChangedClientMessage(updated.ToHashSet()));
        }

        // Only follows a move of the loaded project. With no project loaded, or no entry for
        // ProjectId, FolderId stays as it was, and no client message is sent.
        public void Handle(ProjectFolderUsageUpdateMessage message)
        {
            if (ProjectId != Guid.Empty && message.ProjectFolderIdByProjectId.TryGetValue(ProjectId, out var projectFolderId))
            {
                FolderId = projectFolderId;
            }
        }

        // Stores the flag and forwards the same value; the client message is sent even if the
        // value is unchanged.
        public void Handle(CheckCostEstimatesAreReadOnlyChangedMessage message)
        {
            CheckCostEstimatesAreReadOnly = message.CheckCostEstimatesAreReadOnly;
            _clientEventBroker.PublishClientMessage(new CheckedCostEstimatesAreReadOnlyChangedClientMessage(message.CheckCostEstimatesAreReadOnly));
        }

        // Sets the property spelled FinshedCostEstimatesAreReadOnly from the message's
        // FinishedCostEstimatesAreReadOnly, then forwards that value.
        public void Handle(FinishedCostEstimatesAreReadOnlyChangedMessage message)
        {
            FinshedCostEstimatesAreReadOnly = message.FinishedCostEstimatesAreReadOnly;
            _clientEventBroker.PublishClientMessage(new FinishedCostEstimatesAreReadOnlyChangedClientMessage(message.FinishedCostEstimatesAreReadOnly));
        }

        // The project's estimated costs and margins are calculated on the server; the views
        // (reports, summaries) listen to the client messages.
        public void Handle(EstimatedCostsUpdatedMessage message)
        {
            _clientEventBroker.PublishClientMessage(new EstimatedCostsUpdatedClientMessage(message.EstimatedCosts));
        }

        // Forwards only the total margin; nothing is kept in this provider.
        public void Handle(ProjectMarginsUpdatedMessage message)
        {
            _clientEventBroker.PublishClientMessage(new ProjectMarginsUpdatedClientMessage(message.TotalMargin));
        }

        // The open project was recalculated; listeners read the new total themselves.
        public void Handle(ProjectRecalculatedMessage message)
        {
            _clientEventBroker.PublishClientMessage(new ProjectTotalUpdatedClientMessage());
        }

        // Forwards a bare notification with no data; listeners must fetch the risk and opportunity
        // values themselves.
        public void Handle(WebServices.Messages.ProjectMargins.RiskAndOpportunitiesUpdatedMessage message)
        {
            _clientEventBroker.PublishClientMessage(new RiskAndOpportunitiesUpdatedClientMessage());
        }
    }
}
