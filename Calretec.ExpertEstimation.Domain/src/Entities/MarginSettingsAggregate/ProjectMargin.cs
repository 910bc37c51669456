/*
 * Represents one named margin within a project's margin settings: its Id, name, percentage,
 * calculation type, enabled flag and display order. Instances are built directly, copied from any
 * IProjectMargin with Create, or derived from a MarginConstant, which supplies Id, name, default
 * enabled state and order while the caller supplies calculation type and percentage. After
 * construction, name, enabled flag and order change together through UpdateNameEnabledOrder and
 * the calculation type through SetCalculationType. Id and percentage are set only by the
 * constructors.
 */
using System;
using ProtoBuf;
using Calretec.ExpertEstimation.Calculations.Calculators;
using Calretec.ExpertEstimation.Constants;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Models;

namespace Calretec.ExpertEstimation.Domain.Entities.MarginSettingsAggregate
{
    [ProtoContract]
    public sealed class ProjectMargin : IProjectMargin, IGetPersisted
    {
        private ProjectMargin()
        {
        }

        /// <summary>
        /// Shorthand that always creates the margin enabled.
        /// </summary>
        public ProjectMargin(Guid id, string name, MarginCalculationType calculationType, decimal percentage, int order)
            : this(id, name, calculationType, percentage, true, order)
        {
        }

        public ProjectMargin(Guid id, string name, MarginCalculationType calculationType, decimal percentage, bool enabled, int order)
        {
            this.Id = id;
            this.Name = name;
            this.Percentage = percentage;
            this.CalculationType = calculationType;
            this.Enabled = enabled;
            this.Order = order;
        }

        /// <summary>
        /// The protobuf member numbers 1 to 6 identify the stored fields, so changing or reusing
        /// one would misread data written earlier.
        /// </summary>
        [ProtoMember(1)]
        public Guid Id { get; private set; }

        [ProtoMember(2)]
        public string Name { get; private set; }
        
        [ProtoMember(3)]
        public decimal Percentage { get; private set; }

        [ProtoMember(4)]
        public MarginCalculationType CalculationType { get; private set; }
        
        [ProtoMember(5)]
        public bool Enabled { get; private set; }
        
        [ProtoMember(6)]
        public int Order { get; private set; }

        /// <summary>
        /// Copies name, enabled flag and order from the given margin and returns true if any of
        /// them changed. Id, percentage and calculation type are left alone. The name comparison
        /// ignores case under the current culture, so going from "Overall" to "overall" counts as
        /// no change and the old spelling is kept.
        /// </summary>
        public bool UpdateNameEnabledOrder(IProjectMarginBase margin)
        {
            var result = false;
            
            if (string.Compare(this.Name, margin.Name, StringComparison.CurrentCultureIgnoreCase) != 0)
            {
                this.Name = margin.Name;
                result = true;
            }
            
            if (this.Enabled != margin.Enabled)
            {
                this.Enabled = margin.Enabled;
                result = true;
            }

            if (this.Order != margin.Order)
            {
                this.Order = margin.Order;
                result = true;
            }
            
            return result;
        }
        
        public static ProjectMargin Create(IProjectMargin projectMargin)
        {
            return new ProjectMargin(
                projectMargin.Id,
                projectMargin.Name,
                projectMargin.CalculationType,
                projectMargin.Percentage,
                projectMargin.Enabled,
                projectMargin.Order);
        }

        public void SetCalculationType(MarginCalculationType type)
        {
            this.CalculationType = type;
        }

        public static ProjectMargin CreateOverall(MarginCalculationType calculationType, decimal percentage)
        {
            return CreateMarginFromMarginConstant(MarginConstants.Overall, calculationType, percentage);
        }
        
        public static ProjectMargin CreateCorporate(MarginCalculationType calculationType, decimal percentage)
        {
            return CreateMarginFromMarginConstant(MarginConstants.Corporate, calculationType, percentage);
        }
        
        public static ProjectMargin CreateMarginFromMarginConstant(MarginConstant margin, MarginCalculationType calculationType, decimal percentage)
        {
            return new ProjectMargin(margin.Id, margin.Name, calculationType, percentage, margin.EnabledByDefault, margin.Order);
        }
    }
}
