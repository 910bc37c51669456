using System;

namespace Calretec.ExpertEstimation.Client.ViewModels.Reports
{
    /// <summary>
    /// One report of the reports list, as its ribbon action describes it: caption, tooltip, the
    /// caption of the sub-menu it sits in, its place there, the action and the report screen it opens.
    /// </summary>
    public class ReportTypeItem
    {
        public ReportTypeItem(string name, string description, string section, int order, Type actionType, Type reportType)
        {
            Name = name;
            Description = description;
            Section = section;
            Order = order;
            ActionType = actionType;
            ReportType = reportType;
        }

        public string Name { get; }

        public string Description { get; }

        public string Section { get; }

        public int Order { get; }

        public Type ActionType { get; }

        public Type ReportType { get; }

        public override string ToString() => string.IsNullOrEmpty(Section) ? Name : Section + " - " + Name;
    }
}
