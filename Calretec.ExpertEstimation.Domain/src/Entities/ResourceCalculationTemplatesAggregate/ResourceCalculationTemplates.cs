/*
 * Holds all resource calculation templates of one project and guards their names when templates
 * are added, imported, pasted, restored or renamed. Each insertion appends a
 * ResourceCalculationTemplate and raises ResourceCalculationTemplatesAdded with it, and deletion
 * raises ResourceCalculationTemplatesDeleted. PasteTemplate is ReinsertTemplate with a fresh Guid,
 * so the two share its duplicate check and message. The name checks differ: AddTemplate builds its
 * name ignoring case under the current culture, while import, reinsert and rename compare with
 * ordinal, case-sensitive ==.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Calretec.ExpertEstimation.Domain.Entities.ResourceCalculationTemplatesAggregate.PenaltyRateClassifications;
using ProtoBuf;
using Calretec.ExpertEstimation.Domain.Facts.ResourceCalculationTemplates;
using Calretec.ExpertEstimation.Exceptions;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Domain.Surrogates;

namespace Calretec.ExpertEstimation.Domain.Entities.ResourceCalculationTemplatesAggregate
{
    [ProtoContract(Surrogate = typeof(ResourceCalculationTemplatesSurrogate))]
    public class ResourceCalculationTemplates : OneToOneAggregateOfAProject, IGetPersisted
    {
        private readonly List<ResourceCalculationTemplate> _items;

        public ResourceCalculationTemplates()
        {
            _items = new List<ResourceCalculationTemplate>();
        }

        public ResourceCalculationTemplates(Guid projectId) : base(projectId)
        {
            _items = new List<ResourceCalculationTemplate>();
        }

        [JsonConstructor]
        public ResourceCalculationTemplates(Guid projectId, IEnumerable<ResourceCalculationTemplate> items) : this(projectId)
        {
            if (items != null)
            {
                _items.AddRange(items);
            }
        }

        public virtual IEnumerable<IResourceCalculationTemplate> Items => _items;

        public virtual IResourceCalculationTemplate AddTemplate(Guid projectId)
        {
            var existing = _items.Select(i => i.Name);
            // Starts from Template and passes the existing names, compared ignoring case, to
            // ToUniqueString with the " ({0})" format to get a name not yet taken. The description
            // is left empty.
            var newItem = new ResourceCalculationTemplate("Template".ToUniqueString(existing, StringComparison.CurrentCultureIgnoreCase, " ({0})"), string.Empty);

            _items.Add(newItem);

            DomainFacts.Raise(new ResourceCalculationTemplatesAdded(projectId, new[] { newItem }));

            return newItem;
        }

        public virtual IResourceCalculationTemplate ImportTemplate(Guid projectId, string name, string description, IUpdatableResourceCalculationSheet importCalculationSheet, IUpdateableTemplateCalendar importTemplateCalendar, PenaltyRateClassificationList penaltyRateClassificationList)
        {
            // Only exact, case-sensitive name matches are rejected, so a name differing only in
            // letter case is accepted.
            var duplicate = _items.Any(i => i.Name == name);
            if (duplicate)
            {
                throw new ExpertEstimationException("Unable to import the template as another one has been created with the same name");
            }

            var newResource = new ResourceCalculationTemplate(name, description, importCalculationSheet, importTemplateCalendar, penaltyRateClassificationList);

            _items.Add(newResource);

            DomainFacts.Raise(new ResourceCalculationTemplatesAdded(projectId, new[] { newResource }));

            return newResource;
        }

        public virtual IResourceCalculationTemplate PasteTemplate(Guid projectId, string name, string description, IUpdatableResourceCalculationSheet calculationSheet, IUpdateableTemplateCalendar templateCalendar, PenaltyRateClassificationList penaltyRateClassificationList)
        {
            return ReinsertTemplate(projectId, Guid.NewGuid(), name, description, calculationSheet, templateCalendar, penaltyRateClassificationList);
        }

        public virtual IResourceCalculationTemplate ReinsertTemplate(Guid projectId, Guid id, string name, string description, IUpdatableResourceCalculationSheet reinsertCalculationSheet, IUpdateableTemplateCalendar reinsertTemplateCalendar, PenaltyRateClassificationList penaltyRateClassificationList)
        {
            var duplicate = _items.Any(i => i.Name == name);
            if (duplicate)
            {
                throw new ExpertEstimationException("Unable to restore the template as another one has been created with the same name");
            }

            // Id is set in the object initializer after the constructor runs, so the template
            // already carries the given Id when it is added and announced.
            var newTemplate = new ResourceCalculationTemplate(name, description, reinsertCalculationSheet, reinsertTemplateCalendar, penaltyRateClassificationList) { Id = id };

            _items.Add(newTemplate);

            DomainFacts.Raise(new ResourceCalculationTemplatesAdded(projectId, new[] { newTemplate }));

            return newTemplate;
        }

        public virtual void ChangeTemplateName(Guid projectid, Guid templateId, string toName)
        {
            // The template being renamed is excluded, so keeping its own name passes. The check
            // runs before the lookup, so an unknown templateId can still throw on a taken name. If
            // the name is free, an unknown id does nothing.
            var duplicate = _items.Any(i => i.Name == toName && i.Id != templateId);
            if (duplicate)
            {
                throw new ExpertEstimationException("The template name must be unique");
            }

            var template = _items.SingleOrDefault(i => i.Id == templateId);
            if (template != null)
            {
                template.SetName(projectid, toName);
            }
        }

        public virtual IResourceCalculationTemplate[] DeleteTemplate(Guid projectId, Guid[] templateIds)
        {
            // Null or empty ids return an empty array without a fact.
            if (templateIds == null || !templateIds.Any())
            {
                return Array.Empty<IResourceCalculationTemplate>();
            }

            // ToArray materializes the matches before removal. Removing items while the Where over
            // _items is still being enumerated would throw, because the list changed.
            var items = _items.Where(i => templateIds.Contains(i.Id))
                              .ToArray();

            items.ForEach(i => _items.Remove(i));

            // When no id matched, nothing changed, so no fact is raised.
            if (!items.Any())
            {
                return Array.Empty<IResourceCalculationTemplate>();
            }

            var deletedTemplates = items.Cast<IResourceCalculationTemplate>()
                                        .ToArray();

            // The fact also says whether any templates remain after the removal.
            DomainFacts.Raise(new ResourceCalculationTemplatesDeleted(projectId, deletedTemplates, _items.Any()));

            return deletedTemplates;
        }
    }
}
