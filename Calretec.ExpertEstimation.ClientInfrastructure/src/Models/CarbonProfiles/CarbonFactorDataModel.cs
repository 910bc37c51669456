/*
 * Describes a carbon factor: its id, name, description, unit and grouping. Instances copy their
 * text fields from an ICarbonFactor through UpdateFrom. The static creators give new or pasted
 * factors a fresh Guid and a name made unique against names the caller supplies.
 */
using System;
using Calretec.ExpertEstimation.ClipboardModel;
using Calretec.ExpertEstimation.Constants;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Models.CarbonProfiles
{
    public sealed class CarbonFactorDataModel : ICarbonFactor
    {
        /// <summary>
        /// One shared instance with the fixed total id and no description, unit or grouping.
        /// </summary>
        public static readonly CarbonFactorDataModel TotalCalculatedFactor
            = new CarbonFactorDataModel(CarbonConstants.CarbonFactorTotalId, "Carbon Total");

        private CarbonFactorDataModel(Guid id, string name)
        {
            Id = id;
            Name = name;
        }

        public CarbonFactorDataModel(string uniqueName, ICarbonFactor dto)
        {
            Id = Guid.NewGuid();
            UpdateFrom(dto);
            // Set after UpdateFrom so that the unique name replaces the one copied from the
            // source.
            Name = uniqueName;
        }

        public CarbonFactorDataModel(ICarbonFactor dto)
        {
            Id = dto.Id;
            UpdateFrom(dto);
        }

        public Guid Id { get; }

        public string Name { get; private set; }

        public string Description { get; private set; }

        public string Unit { get; private set; }

        public string Grouping { get; private set; }


        /// <summary>
        /// Copies the four text fields using ordinal string comparison and returns true if at least
        /// one differed. Id never changes. Throws on null.
        /// </summary>
        public bool UpdateFrom(ICarbonFactor factor)
        {
            if (factor == null)
                throw new ArgumentNullException(nameof(factor));

            var modified = 0;
            if (Name != factor.Name)
            {
                Name = factor.Name;
                ++modified;
            }

            if (Description != factor.Description)
            {
                Description = factor.Description;
                ++modified;
            }

            if (Unit != factor.Unit)
            {
                Unit = factor.Unit;
                ++modified;
            }

            if (Grouping != factor.Grouping)
            {
                Grouping = factor.Grouping;
                ++modified;
            }

            return modified > 0;
        }

        public static CarbonFactorDataModel CreateNew(string[] existingNames)
        {
            var name = "New Factor".ToUniqueString(existingNames);

            // Description, unit and grouping stay null for a new factor.
            return new CarbonFactorDataModel(Guid.NewGuid(), name);
        }

        public static CarbonFactorDataModel Create(
            CarbonFactorClipboardModel factor,
            string[] existingNames)
        {
            // Checked here because factor.Name is read before the constructor runs.
            if (factor == null)
                throw new ArgumentNullException(nameof(factor));

            return new CarbonFactorDataModel(
                factor.Name.ToUniqueString(existingNames),
                factor
            );
        }

        /// <summary>
        /// Keeps the caller's id rather than generating one.
        /// </summary>
        public static CarbonFactorDataModel CreateForRibbon(Guid id, string name)
        {
            return new CarbonFactorDataModel(id, name);
        }
    }
}
