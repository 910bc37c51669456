using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Calretec.ExpertEstimation.Domain.Entities.ResourceCalculationTemplatesAggregate.PenaltyRateClassifications;
using Calretec.ExpertEstimation.Domain.Facts.ResourceCalculationTemplates;
using Calretec.ExpertEstimation.Domain.Surrogates;
using Calretec.ExpertEstimation.Exceptions;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.WebServices.ResourceCalculationTemplate;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Domain.Entities.ResourceCalculationTemplatesAggregate
{
    [ProtoContract(Surrogate = typeof(ResourceCalculationTemplateSurrogate))]
    public class ResourceCalculationTemplate : Entity, IResourceCalculationTemplate
    {
        /// <summary>
        /// Initialized here so the parameterless constructor also has a list. The other
        /// constructors replace it.
        /// </summary>
        private readonly PenaltyRateClassificationList _penaltyRateClassificationList = new PenaltyRateClassificationList();

        /// <summary>
        /// Leaves the name, description, sheet and calendar null.
        /// </summary>
        public ResourceCalculationTemplate()
        {
        }

        public ResourceCalculationTemplate(string name, string description)
        {
            Name = name;
            Description = description;
            _penaltyRateClassificationList = new PenaltyRateClassificationList();
            // Passes the template's Id as it stands at construction. The Id of the returned
            // classification keys the value on the first calendar line.
            var penaltyRateClassification = _penaltyRateClassificationList.AddDefaultPenaltyRateClassification(Id);
            CalculationSheet = new ResourceCalculationSheet();
            TemplateCalendar = new TemplateCalendar();
            TemplateCalendar.InsertLine(
                lineId: Guid.NewGuid(),
                lineNumber: 1,
                classificationValues: new Dictionary<Guid, decimal>{{ penaltyRateClassification.Id, decimal.Zero }});
        }

        /// <summary>
        /// Assigns the values as given, without the length checks of SetName and SetDescription. A
        /// null classification list is stored as null.
        /// </summary>
        [JsonConstructor]
        public ResourceCalculationTemplate(
            string name,
            string description,
            IUpdatableResourceCalculationSheet calculationSheet,
            IUpdateableTemplateCalendar templateCalendar,
            PenaltyRateClassificationList penaltyRateClassificationList)
        {
            Name = name;
            Description = description;
            CalculationSheet = calculationSheet;
            TemplateCalendar = templateCalendar;
            _penaltyRateClassificationList = penaltyRateClassificationList;
        }

        public string Name { get; protected set; }

        public string Description { get; protected set; }

        public IUpdatableResourceCalculationSheet CalculationSheet { get; protected set; }

        public IUpdateableTemplateCalendar TemplateCalendar { get; protected set; }

        public IPenaltyRateClassificationList PenaltyRateClassificationList => _penaltyRateClassificationList;

        public void ResetCalculationSheet(Guid projectId, ICollection<LineDto> lines)
        {
            // The sheet is cleared first. If InsertLine rejects a line number of zero or less
            // partway through, the sheet keeps only the lines inserted before it and no fact is
            // raised.
            CalculationSheet.RemoveAllLines();
            foreach (var line in lines.OrderBy(l => l.LineNumber))
            {
                CalculationSheet.InsertLine(line.Id, line.LineNumber, line.Description, line.Value, line.Formula);
            }

            // Raised once, after all lines are in, not once per line.
            DomainFacts.Raise(new ResourceCalculationTemplateCalculationSheetUpdated(projectId, this));
        }

        public void ResetTemplateCalendar(Guid projectId, ICollection<TemplateCalendarLineRequestDto> lines)
        {
            TemplateCalendar.RemoveAllLines();

            foreach (var line in lines.OrderBy(l => l.LineNumber))
            {
                // ToDictionary throws on duplicate classification ids within one line, and by then
                // the calendar has already been cleared.
                var classificationValues = line.PenaltyRateClassifications.ToDictionary(c => c.Id, c => c.Value);
                TemplateCalendar.InsertLine(line.Id, line.LineNumber, classificationValues);
            }

            // Raises the same sheet-updated fact as ResetCalculationSheet.
            DomainFacts.Raise(new ResourceCalculationTemplateCalculationSheetUpdated(projectId, this));
        }

        /// <summary>
        /// Set Resource Calculation Template name
        /// </summary>
        public void SetName(Guid projectId, string name)
        {
            // An unchanged name returns early, so no validation runs and no fact is raised.
            if (this.Name == name)
            {
                return;
            }

            // Throws before assigning on bad input, which leaves Name unchanged and skips the
            // fact.
            SetName(name);
            DomainFacts.Raise(new ResourceCalculationTemplateNameChanged(projectId, this));
        }

        /// <summary>
        /// Set Resource Calculation Template description
        /// </summary>
        public void SetDescription(Guid projectId, string description)
        {
            // Same early return as SetName: an identical description raises nothing.
            if (this.Description == description)
            {
                return;
            }

            SetDescription(description);
            DomainFacts.Raise(new ResourceCalculationTemplateDescriptionChanged(projectId, this));
        }

        /// <summary>
        /// Set Resource Calculation Template name
        /// </summary>
        private void SetName(string name)
        {

            // Null, empty and whitespace-only names are rejected.
            if (string.IsNullOrWhiteSpace(name))
            {
                throw new ExpertEstimationException("The Name for resource calculation template cannot be empty");
            }

            // Names of 40 characters pass and names of 41 throw.
            if (!string.IsNullOrEmpty(name) && name.Length > 40)
            {
                throw new ExpertEstimationException("The Name for resource calculation template must be less than 40 characters");
            }

            this.Name = name;
        }

        /// <summary>
        /// Set Resource Calculation Template description
        /// </summary>
        private void SetDescription(string description)
        {
            // Null or empty descriptions are allowed. 1000 characters pass and 1001 throw.
            if (!string.IsNullOrEmpty(description) && description.Length > 1000)
            {
                throw new ExpertEstimationException("The description for resource calculation template must be less than 1000 characters");
            }

            this.Description = description;
        }

        public void AddClassifications(Guid projectId, PenaltyRateClassificationMetadataDto[] classifications)
        {
            // Classifications are added one at a time, each with its own calendar update.
            foreach (var c in classifications)
            {
                AddClassification(projectId, c.Name, c.Description, c.Factor);
            }
        }

        public void RemoveClassifications(Guid projectId, IPenaltyRateClassification[] classifications)
        {
            // The typed foreach casts each element, so any implementation other than
            // PenaltyRateClassification throws InvalidCastException.
            foreach (PenaltyRateClassification prc in classifications)
            {
                _penaltyRateClassificationList.RemovePenaltyRateClassification(projectId, Id, prc);

                foreach (var line in TemplateCalendar.Lines)
                {
                    // Drops this classification's value from each calendar line, so no line keeps
                    // a value for a removed classification.
                    TemplateCalendar.RemoveClassificationValue(line.Id, prc.Id);
                }
            }
        }

        private void AddClassification(Guid projectId, string name, string description, decimal factor)
        {
            var penaltyRateClassification = _penaltyRateClassificationList.AddPenaltyRateClassification(projectId, Id, name, description, factor);

            foreach (var line in TemplateCalendar.Lines)
            {
                // A new classification starts at zero on each existing calendar line, as the
                // default one does in the name-and-description constructor.
                TemplateCalendar.SetClassificationValue(projectId, line.Id, penaltyRateClassification.Id, decimal.Zero);
            }
        }
    }
}
