/*
 * Converts project currency settings to and from a protobuf-net contract. Both implicit operators
 * map null to null, rebuild the currency list one element at a time through
 * ProjectCurrencySurrogate's conversions, and copy the base currency code unchanged.
 */
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Entities.ProjectAggregate;
using ProtoBuf;

#pragma warning disable RECS0165

namespace Calretec.ExpertEstimation.Domain.Surrogates;

[ProtoContract]
public class ProjectCurrencySettingsSurrogate
{
        public ProjectCurrencySettingsSurrogate()
        {
            // Starts empty rather than null, so a surrogate made without arguments has a usable
            // list.
            ProjectCurrencies = new List<ProjectCurrencySurrogate>();
        }

        public ProjectCurrencySettingsSurrogate(List<ProjectCurrencySurrogate> projectCurrencies, string projectBaseCurrency)
        {
            this.ProjectCurrencies = projectCurrencies;
            this.ProjectBaseCurrency = projectBaseCurrency;
        }

        /// <summary>
        /// ProtoMember numbers are the wire field tags, so renumbering them misreads data that was
        /// already serialized.
        /// </summary>
        [ProtoMember(1)]
        public List<ProjectCurrencySurrogate> ProjectCurrencies { get; }

        [ProtoMember(2)]
        public string ProjectBaseCurrency { get; }

        public static implicit operator ProjectCurrencySettingsSurrogate(ProjectCurrencySettings value)
        {
            return value == null
                ? null
                : new ProjectCurrencySettingsSurrogate(
                    value.ProjectCurrencies.Select(i => (ProjectCurrencySurrogate)(ProjectCurrency)i).ToList(),
                    value.ProjectBaseCurrency);
            
        }

        public static implicit operator ProjectCurrencySettings(ProjectCurrencySettingsSurrogate value)
        {
            return value == null
                ? null
                : new ProjectCurrencySettings(
                    value.ProjectCurrencies.Select(i => (ProjectCurrency)i).ToList(), 
                    value.ProjectBaseCurrency);
        }
    }
