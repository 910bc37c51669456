/*
 * Models a metric: a named and described value with optional minimum and maximum bounds, a result
 * type and a calculation sheet. Each Set method returns early when the value is unchanged.
 * Otherwise it assigns the value and then raises the matching metric fact for the given project,
 * and Name, Minimum and Maximum go through private setters that validate first. If validation
 * throws, the value is not stored and no fact is raised. ResetCalculationSheet rebuilds the
 * sheet's lines and raises one fact that the sheet changed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Facts.Metrics;
using Calretec.ExpertEstimation.Enums.Metrics;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Models.Metrics
{
    public class MetricDomainModel : IMetricDomainModel
    {
        private string _name;
        private decimal? _minimum;
        private decimal? _maximum;

        public MetricDomainModel(Guid id, string name, string description, decimal? minimum, decimal? maximum,
            MetricResultType resultType, IMetricCalculationSheetDomainModel calculationSheet)
        {
            Id = id;
            Name = name;
            Description = description;
            // Minimum is assigned while Maximum is still null, so the check on the pair happens
            // when Maximum is assigned: minimum 10 with maximum 5 throws at that point.
            Minimum = minimum;
            Maximum = maximum;
            ResultType = resultType;
            CalculationSheet = calculationSheet;
        }

        public Guid Id { get; }

        public string Name
        {
            get { return _name; }
            private set
            {
                if (string.IsNullOrWhiteSpace(value))
                    throw new ArgumentException("Name cannot be blank");
                // Names of 1 to 255 characters that are not all whitespace are accepted, and a
                // name of 256 characters throws.
                if (value.Length > 255)
                    throw new ArgumentException("Name cannot exceed 255 characters in length");
                _name = value;
            }
        }

        public string Description { get; private set; }

        public decimal? Minimum
        {
            get { return _minimum; }
            private set
            {
                // A null on either side skips the check, and equal bounds are allowed, so minimum
                // 5 with maximum 5 is valid.
                if (value != null && Maximum != null && value > Maximum)
                    throw new ArgumentException("Minimum cannot be greater than Maximum");
                _minimum = value;
            }
        }

        public decimal? Maximum
        {
            get { return _maximum; }
            private set
            {
                if (value != null && Minimum != null && value < Minimum)
                    throw new ArgumentException("Maximum cannot be less than Minimum");
                _maximum = value;
            }
        }

        public MetricResultType ResultType { get; private set; }

        public IMetricCalculationSheetDomainModel CalculationSheet { get; }

        public void SetName(Guid projectId, string name)
        {
            // Calling this again with the same name does nothing at all: no validation runs and no
            // fact is raised.
            if (Name == name)
                return;

            Name = name;
            RaiseFact<MetricNameChanged>(projectId);
        }

        public void SetDescription(Guid projectId, string description)
        {
            if (Description == description)
                return;

            Description = description;
            RaiseFact<MetricDescriptionChanged>(projectId);
        }

        public void SetMinimum(Guid projectId, decimal? minimum)
        {
            if (Minimum == minimum)
                return;

            Minimum = minimum;
            RaiseFact<MetricMinimumChanged>(projectId);
        }

        public void SetMaximum(Guid projectId, decimal? maximum)
        {
            if (Maximum == maximum)
                return;

            Maximum = maximum;
            RaiseFact<MetricMaximumChanged>(projectId);
        }

        public void SetResultType(Guid projectId, MetricResultType resultType)
        {
            if (ResultType == resultType)
                return;

            ResultType = resultType;
            RaiseFact<MetricResultTypeChanged>(projectId);
        }

        public void ResetCalculationSheet(Guid projectId, IEnumerable<IMetricCalculationSheetLineDomainModel> lines)
        {
            CalculationSheet.RemoveAllLines();
            // Lines are inserted again in line-number order after the sheet is cleared. If the
            // sheet's InsertLine throws on a duplicate id or number, the sheet keeps only the
            // lines inserted so far and no fact is raised.
            foreach (var line in lines.OrderBy(l => l.LineNumber))
            {
                CalculationSheet.InsertLine(line.Id, line.LineNumber, line.Description,
                    line.Formula, line.IsItalics, line.IsBold, line.IsUnderlined, line.Highlight);
            }
            RaiseFact<MetricCalculationSheetChanged>(projectId);
        }

        private void RaiseFact<T>(Guid projectId) where T : MetricRelatedFact
        {
            // The fact is built by reflection, so each fact type T needs a public constructor that
            // takes the project id and this metric; without one, Activator throws at runtime.
            DomainFacts.Raise((T)Activator.CreateInstance(typeof(T), projectId, this));
        }
    }
}
