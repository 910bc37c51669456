/*
 * A named penalty rate classification with a description and a decimal factor. Its setters change
 * one value at a time and announce each real change through DomainFacts. The constructors assign
 * values directly and raise nothing, so building or loading an instance produces no facts.
 */
using System;
using Newtonsoft.Json;
using Calretec.ExpertEstimation.Domain.Facts.ResourceCalculationTemplates.PenaltyRateClassifications;
using ProtoBuf;
using Calretec.ExpertEstimation.Domain.Surrogates;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Entities.ResourceCalculationTemplatesAggregate.PenaltyRateClassifications
{
    [ProtoContract(Surrogate = typeof(PenaltyRateClassificationSurrogate))]
    public class PenaltyRateClassification: Entity, IPenaltyRateClassification
    {
        public PenaltyRateClassification()
        {
        }
        
        [JsonConstructor]
        public PenaltyRateClassification(string name, string description, decimal factor)
        {
            Name = name;
            Description = description;
            Factor = factor;

        }
        
        public string Name { get; private set; }
        public string Description { get; private set; }
        public decimal Factor { get; private set; }

        public void SetName(Guid projectId, string name)
        {
            // Setting the same name does nothing and raises no fact. String == is ordinal and
            // case-sensitive, so a change in letter case alone does raise one. projectId is only
            // passed into the fact.
            if (Name == name) { return; }

            Name = name;

            DomainFacts.Raise(new PenaltyRateClassificationNameChanged(projectId, Id, Name));

        }

        public void SetDescription(Guid projectId, string description)
        {
            if (Description == description) { return; }

            Description = description;

            DomainFacts.Raise(new PenaltyRateClassificationDescriptionChanged(projectId, Id, Description));

        }

        public void SetFactor(Guid projectId, decimal factor)
        {
            // Decimal == compares numeric value, so setting 1.0m when Factor is 1m counts as
            // unchanged and raises nothing.
            if (Factor == factor) { return; }

            Factor = factor;

            DomainFacts.Raise(new PenaltyRateClassificationFactorChanged(projectId, Id, Factor));

        }
        
    }
}
