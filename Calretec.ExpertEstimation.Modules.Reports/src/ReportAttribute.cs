/*
 * Marks a view model class as a report and carries the group, area, name, description, sort order
 * and key tip that its constructor sets; AllowMultiple stays off, so a class can carry it only
 * once.
 */
using System;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;

namespace Calretec.ExpertEstimation.Modules.Reports
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ReportAttribute : System.Attribute
    {
        public string Name { get; private set; }

        public string Description { get; private set; }

        public int SortOrder { get; private set; }

        public string KeyTip { get; private set; }

        public ReportGroup Group { get; private set; }

        public ReportArea Area { get; private set; }

        /// <summary>
        /// This is not a constructor parameter, so set it as a named argument; otherwise it stays
        /// false.
        /// </summary>
        public bool ShowInQuickList { get; set; }

        public ReportAttribute(ReportGroup group, ReportArea area, string name, string description, int sortOrder, string keyTip)
        {
            Name = name;
            Description = description;
            SortOrder = sortOrder;
            KeyTip = keyTip;
            Group = group;
            Area = area;
        }
    }
}
