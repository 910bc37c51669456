/*
 * Caches the project's resource calculation templates and, keyed by template id, each template's
 * penalty-rate classifications, calendar lines and the two lock ids that go with them. Load clears
 * everything and refills it from one server query. The message handlers then add, remove and edit
 * entries under _templatesLock. The getters hand out the live bindable collections, so views see
 * these edits in place. A calendar update message makes the provider read every held calendar
 * again and announce each one on the client broker.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Caliburn.Micro;
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.ResourceCalculations.Calendars;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.Client.ViewModels.ResourceCalculationSheetPenaltyRates;
using Calretec.ExpertEstimation.Client.ViewModels.ResourceCalculationTemplateCalendars;
using Calretec.ExpertEstimation.Client.ViewModels.ResourceCalculationTemplates;
using Calretec.ExpertEstimation.Dtos.ResourceCalculationTemplates;
using Calretec.ExpertEstimation.Dtos.ResourceCalculationTemplates.Query;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Calretec.ExpertEstimation.WebServices.Messages.ResourceCalculationTemplates;
using Calretec.ExpertEstimation.WebServices.ResourceCalculationTemplate;

namespace Calretec.ExpertEstimation.Client.Providers.ResourceCalculationSheet;

/// <summary>
/// Holds the project's resource calculation templates with their penalty-rate classifications and
/// calendar lines, loaded from the templates query service and kept current from the server's
/// template messages. A template's calculation sheet has the template's id.
/// </summary>
public class ResourceCalculationTemplatesProvider : IResourceCalculationTemplatesProvider,
    IHandle<TemplatesAddedMessage>,
    IHandle<TemplatesRemovedMessage>,
    IHandle<TemplateNameChangedMessage>,
    IHandle<TemplateDescriptionChangedMessage>,
    IHandle<PenaltyRateClassificationsAddedMessage>,
    IHandle<PenaltyRateClassificationsRemovedMessage>,
    IHandle<PenaltyRateClassificationsUpdatedMessage>,
    IHandle<PenaltyRateClassificationNameChangedMessage>,
    IHandle<PenaltyRateClassificationDescriptionChangedMessage>,
    IHandle<PenaltyRateClassificationFactorChangedMessage>,
    IHandle<ResourceTemplateCalendarUpdatedMessage>
{
    private readonly IResourceCalculationTemplatesQueryService _templatesQueryService;
    private readonly IClientEventBroker _clientEventBroker;
    private readonly BindableCollectionEx<ResourceCalculationTemplateViewModel> _templates = new(false);
    /// <summary>
    /// Keyed by template id. AddTemplates stores each template's classifications under dto.Id, and
    /// the handlers look them up by message.TemplateId, so the sheet id and the template id are the
    /// same key.
    /// </summary>
    private readonly Dictionary<Guid, BindableCollectionEx<PenaltyRateClassificationViewModel>> _classificationsBySheetId = new();
    private readonly Dictionary<Guid, BindableCollectionEx<TemplateCalendarLineViewModel>> _calendarLinesByTemplateId = new();
    /// <summary>
    /// Filled from the template DTO together with the classification collection of the same key.
    /// The classifications handler reads it by indexer, which relies on both keys existing
    /// together.
    /// </summary>
    private readonly Dictionary<Guid, Guid> _classificationsLockIdBySheetId = new();
    private readonly Dictionary<Guid, Guid> _calendarLockIdByTemplateId = new();
    /// <summary>
    /// One lock covers _templates and the four dictionaries. AddTemplates and the removal handler
    /// add and drop a template's key in all four at once.
    /// </summary>
    private readonly object _templatesLock = new();

    public ResourceCalculationTemplatesProvider(IResourceCalculationTemplatesQueryService templatesQueryService, IClientEventBroker clientEventBroker)
    {
        _templatesQueryService = templatesQueryService;
        _clientEventBroker = clientEventBroker;
    }

    public bool IsLoaded { get; private set; }

    public void Clear()
    {
        lock (_templatesLock)
        {
            _templates.Clear();
            _classificationsBySheetId.Clear();
            _calendarLinesByTemplateId.Clear();
            _classificationsLockIdBySheetId.Clear();
            _calendarLockIdByTemplateId.Clear();
        }

        // Set outside the lock, after the maps are emptied.
        IsLoaded = false;
    }

    /// <summary>
    /// A cancelled load leaves the provider empty and not loaded.
    /// </summary>
    public void Load(CancellationToken cancelToken)
    {
        // Clearing first means a cancelled load, or a query that throws, leaves an empty, unloaded
        // provider rather than an earlier project's templates.
        Clear();
        if (cancelToken.IsCancellationRequested)
            return;

        // The token is not passed to the query. It is checked again once the query returns, and a
        // result that arrives after cancellation is dropped.
        var templates = _templatesQueryService.GetTemplates(new GetTemplatesRequest()).Templates;
        if (cancelToken.IsCancellationRequested)
            return;

        lock (_templatesLock)
        {
            AddTemplates(templates);
        }

        IsLoaded = true;
    }

    /// <summary>
    /// Returns the live collection without locking. The handlers change this same instance, so
    /// bound views follow adds and removals.
    /// </summary>
    public BindableCollectionEx<ResourceCalculationTemplateViewModel> GetTemplates() => _templates;

    /// <summary>
    /// Null when the project has no template of that id.
    /// </summary>
    public ResourceCalculationTemplateViewModel GetTemplate(Guid id)
    {
        lock (_templatesLock)
        {
            return _templates.FirstOrDefault(t => t.Id == id);
        }
    }

    public Guid GetPenaltyRateClassificationsLockId(Guid calculationSheetId)
    {
        lock (_templatesLock)
        {
            // An unknown sheet gets Guid.Empty.
            return _classificationsLockIdBySheetId.TryGetValue(calculationSheetId, out var lockId) ? lockId : Guid.Empty;
        }
    }

    /// <summary>
    /// An unknown sheet gets an empty collection.
    /// </summary>
    public BindableCollectionEx<PenaltyRateClassificationViewModel> GetPenaltyRateClassifications(Guid calculationSheetId)
    {
        lock (_templatesLock)
        {
            // The empty collection given for an unknown sheet is new on each call and is not
            // stored. Items added to it never reach the provider, and a template added later gets
            // its own collection.
            return _classificationsBySheetId.TryGetValue(calculationSheetId, out var classifications)
                ? classifications
                : new BindableCollectionEx<PenaltyRateClassificationViewModel>(false);
        }
    }

    /// <summary>
    /// An unknown template gets an empty collection.
    /// </summary>
    public BindableCollectionEx<TemplateCalendarLineViewModel> GetTemplateCalendarLines(Guid templateId)
    {
        lock (_templatesLock)
        {
            return _calendarLinesByTemplateId.TryGetValue(templateId, out var lines)
                ? lines
                : new BindableCollectionEx<TemplateCalendarLineViewModel>(false);
        }
    }

    public Guid GetTemplateCalendarLockId(Guid templateId)
    {
        lock (_templatesLock)
        {
            return _calendarLockIdByTemplateId.TryGetValue(templateId, out var lockId) ? lockId : Guid.Empty;
        }
    }

    /// <summary>
    /// Call under _templatesLock. Ids already held or repeated in the batch are skipped, and the
    /// first occurrence wins. For example, a batch A, B, A with A already held adds only B. The
    /// dictionaries are filled as each DTO is met, but the view models go into _templates in one
    /// AddRange at the end.
    /// </summary>
    private void AddTemplates(IEnumerable<ResourceCalculationTemplateDto> dtos)
    {
        var newTemplates = new List<ResourceCalculationTemplateViewModel>();
        foreach (var dto in dtos)
        {
            if (_templates.Any(t => t.Id == dto.Id) || newTemplates.Any(t => t.Id == dto.Id))
                continue;

            newTemplates.Add(new ResourceCalculationTemplateViewModel(dto));
            _classificationsLockIdBySheetId[dto.Id] = dto.PenaltyRateClassificationsLockId;
            _calendarLockIdByTemplateId[dto.Id] = dto.TemplateCalendarLockId;
            // Each classification takes the template's classifications lock id as its lock scope.
            // The same id is used for classifications added later by message.
            _classificationsBySheetId[dto.Id] = new BindableCollectionEx<PenaltyRateClassificationViewModel>(
                dto.Classifications.Select(c => CreateClassification(dto.PenaltyRateClassificationsLockId, c)), false);
            // A template without a calendar still gets an empty line collection. Its key then
            // exists, so a calendar update message reads its calendar too.
            _calendarLinesByTemplateId[dto.Id] = new BindableCollectionEx<TemplateCalendarLineViewModel>(
                (dto.TemplateCalendar?.Lines ?? new List<TemplateCalendarLineRequestDto>()).Select(l => new TemplateCalendarLineViewModel(l)), false);
        }

        _templates.AddRange(newTemplates);
    }

    private static PenaltyRateClassificationViewModel CreateClassification(Guid lockScope, PenaltyRateClassificationMetadataDto dto)
    {
        return new PenaltyRateClassificationViewModel(lockScope)
        {
            Id = dto.Id,
            Name = dto.Name,
            Description = dto.Description,
            Factor = dto.Factor,
        };
    }

    /// <summary>
    /// Matches are copied into an array under the lock, and the callers set values after it is
    /// released. A classification id may sit under more than one template, so every match is
    /// changed.
    /// </summary>
    private IEnumerable<PenaltyRateClassificationViewModel> FindClassifications(Guid classificationId)
    {
        lock (_templatesLock)
        {
            return _classificationsBySheetId.Values.SelectMany(c => c).Where(c => c.Id == classificationId).ToArray();
        }
    }

    public void Handle(TemplatesAddedMessage message)
    {
        lock (_templatesLock)
        {
            AddTemplates(message.Added);
        }
    }

    public void Handle(TemplatesRemovedMessage message)
    {
        lock (_templatesLock)
        {
            var removedIds = new HashSet<Guid>(message.Removed.Select(t => t.Id));
            // The matches are copied with ToArray before RemoveRange changes the collection they
            // are read from.
            _templates.RemoveRange(_templates.Where(t => removedIds.Contains(t.Id)).ToArray());
            // Ids the provider does not hold are dropped without error, since Dictionary.Remove
            // just returns false.
            foreach (var id in removedIds)
            {
                _classificationsBySheetId.Remove(id);
                _calendarLinesByTemplateId.Remove(id);
                _classificationsLockIdBySheetId.Remove(id);
                _calendarLockIdByTemplateId.Remove(id);
            }
        }
    }

    public void Handle(TemplateNameChangedMessage message)
    {
        // GetTemplate takes the lock for the lookup only. The name is set after the lock is
        // released.
        var template = GetTemplate(message.Id);
        if (template != null)
            template.Name = message.Name;
    }

    public void Handle(TemplateDescriptionChangedMessage message)
    {
        var template = GetTemplate(message.Id);
        if (template != null)
            template.Description = message.Description;
    }

    public void Handle(PenaltyRateClassificationsAddedMessage message)
    {
        lock (_templatesLock)
        {
            // Messages for a template that is not loaded are ignored.
            if (!_classificationsBySheetId.TryGetValue(message.TemplateId, out var classifications))
                return;

            // The indexer is reached only after the classifications key was found, and
            // AddTemplates sets both keys together.
            var lockId = _classificationsLockIdBySheetId[message.TemplateId];
            // Classifications already in the collection are left out. ToArray finishes the filter
            // before AddRange changes the collection it reads.
            classifications.AddRange(message.Added
                .Where(a => classifications.All(c => c.Id != a.Id))
                .Select(a => CreateClassification(lockId, a))
                .ToArray());
        }
    }

    public void Handle(PenaltyRateClassificationsRemovedMessage message)
    {
        lock (_templatesLock)
        {
            if (!_classificationsBySheetId.TryGetValue(message.TemplateId, out var classifications))
                return;

            var removedIds = new HashSet<Guid>(message.Removed.Select(r => r.Id));
            classifications.RemoveRange(classifications.Where(c => removedIds.Contains(c.Id)).ToArray());
        }
    }

    public void Handle(PenaltyRateClassificationsUpdatedMessage message)
    {
        lock (_templatesLock)
        {
            // Only classifications already held are edited. Ids in the message that the template
            // lacks are skipped, not added.
            if (!_classificationsBySheetId.TryGetValue(message.TemplateId, out var classifications))
                return;

            foreach (var dto in message.UpdatedPenaltyRateClassifications)
            {
                var classification = classifications.FirstOrDefault(c => c.Id == dto.Id);
                if (classification == null)
                    continue;

                classification.Name = dto.Name;
                classification.Description = dto.Description;
                classification.Factor = dto.Factor;
            }
        }
    }

    public void Handle(PenaltyRateClassificationNameChangedMessage message)
    {
        foreach (var classification in FindClassifications(message.ClassificationId))
        {
            classification.Name = message.Name;
        }
    }

    public void Handle(PenaltyRateClassificationDescriptionChangedMessage message)
    {
        foreach (var classification in FindClassifications(message.ClassificationId))
        {
            classification.Description = message.Description;
        }
    }

    public void Handle(PenaltyRateClassificationFactorChangedMessage message)
    {
        foreach (var classification in FindClassifications(message.ClassificationId))
        {
            classification.Factor = message.Factor;
        }
    }

    /// <summary>
    /// The message does not say which template's calendar changed, so every held calendar is read
    /// again; each one read is announced as calculated, so its open calendar takes the new totals.
    /// </summary>
    public void Handle(ResourceTemplateCalendarUpdatedMessage message)
    {
        // The keys are copied under the lock, and each calendar is then fetched outside it, so
        // readers are not blocked during the server calls.
        Guid[] templateIds;
        lock (_templatesLock)
        {
            templateIds = _calendarLinesByTemplateId.Keys.ToArray();
        }

        foreach (var templateId in templateIds)
        {
            var calendar = _templatesQueryService.GetTemplateCalendar(new GetTemplateCalendarRequest { TemplateId = templateId }).TemplateCalendar;
            lock (_templatesLock)
            {
                // A template removed while its calendar was being fetched no longer has lines, and
                // its result is dropped. A null calendar empties the lines.
                if (_calendarLinesByTemplateId.TryGetValue(templateId, out var lines))
                    lines.ReplaceWith((calendar?.Lines ?? new List<TemplateCalendarLineRequestDto>()).Select(l => new TemplateCalendarLineViewModel(l)).ToArray());
            }

            // Published for each template read, including one whose lines were dropped because it
            // was removed meanwhile.
            _clientEventBroker.PublishClientMessage(new TemplateCalendarCalculationCompletedClientMessage(templateId));
        }
    }
}
