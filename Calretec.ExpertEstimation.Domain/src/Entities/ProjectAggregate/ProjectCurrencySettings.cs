/*
 * Keeps a project's base currency code and the list of currencies the project works in. These
 * settings do not hold a reference to their project, so each setter takes the project id and
 * raises a domain fact carrying it, along with the old and new values. Each setter changes state
 * first and only then raises the fact.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Calretec.ExpertEstimation.Domain.Facts.Project;
using Calretec.ExpertEstimation.Domain.Surrogates;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Exceptions;
using Calretec.ExpertEstimation.Interfaces;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Domain.Entities.ProjectAggregate
{
    [ProtoContract(Surrogate = typeof(ProjectCurrencySettingsSurrogate))]
    public class ProjectCurrencySettings : IGetPersisted
    {
        private readonly List<ProjectCurrency> _projectCurrencies = new List<ProjectCurrency>();

        public string ProjectBaseCurrency { get; private set; }

        /// <summary>
        /// Exposes the live backing list typed as IEnumerable, so a caller holding it sees later
        /// replacements without reading the property again.
        /// </summary>
        public IEnumerable<IProjectCurrency> ProjectCurrencies => _projectCurrencies;

        public void SetProjectBaseCurrency(Guid projectId, string projectBaseCurrency)
        {
            // This is an ordinal string comparison, so setting the same code again raises nothing.
            if (ProjectBaseCurrency != projectBaseCurrency)
            {
                var oldProjectBaseCurrency = ProjectBaseCurrency;
                ProjectBaseCurrency = projectBaseCurrency;
                DomainFacts.Raise(new ProjectBaseCurrencyChanged(projectId, oldProjectBaseCurrency, projectBaseCurrency));
            }
        }

        public void SetProjectCurrencies(Guid projectId, IEnumerable<ProjectCurrency> projectCurrencies)
        {
            // A null or empty sequence throws before any state changes, so the stored list can
            // never be emptied through this method.
            if (projectCurrencies == null || projectCurrencies.None())
            {
                throw new ExpertEstimationException(
                    "Project Currencies must always have the base project currency");
            }

            // The entries are copied to an array before Clear, so the fact still carries the
            // previous entries rather than the new ones.
            var oldProjectCurrencies = _projectCurrencies.ToArray();

            _projectCurrencies.Clear();
            // The whole list is replaced, not merged, and the fact receives the caller's sequence
            // exactly as passed.
            _projectCurrencies.AddRange(projectCurrencies);

            DomainFacts.Raise(new ProjectCurrenciesChanged(projectId, oldProjectCurrencies, projectCurrencies));
        }


        public ProjectCurrencySettings() // For serialization
        {
        }

        public ProjectCurrencySettings(string defaultCurrencyCode)
        {
            // The default currency is its own base, so both conversion factors are 1; Project
            // passes AUD here.
            _projectCurrencies.Add(new ProjectCurrency(defaultCurrencyCode, decimal.One, decimal.One));
            ProjectBaseCurrency = defaultCurrencyCode;
        }

        [JsonConstructor]
        public ProjectCurrencySettings(IEnumerable<ProjectCurrency> projectCurrencies, string projectBaseCurrency)
        {
            // A null list leaves the list empty rather than null.
            if (projectCurrencies != null)
            {
                _projectCurrencies.AddRange(projectCurrencies);
            }
            ProjectBaseCurrency = projectBaseCurrency;
        }
    }
}
