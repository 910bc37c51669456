/*
 * Builds the ribbon entries for the Reports tab from the injected view models that carry a
 * ReportAttribute. Each attribute is paired with its view model type. For every area and group
 * pair that has at least one report, a large drop-down is yielded into the ribbon group for that
 * report group. Each drop-down holds one button per report. The button's command is an
 * ActivateViewCommand closed over the report's view model type, resolved from the lifetime scope
 * and marked as needing a project.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Autofac;
using Autofac.Features.Metadata;
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Editors.Helpers;
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.Commands;
using Calretec.ExpertEstimation.ClientInfrastructure.Content;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Modules.Reports.ViewModels;

namespace Calretec.ExpertEstimation.Modules.Reports
{
    public class ReportRibbonItemGenerationStrategy : IRibbonItemGenerationStrategy
    {
        /// <summary>
        /// The Lazy wrappers let the metadata, and with it each view model type, be read without
        /// building any view model.
        /// </summary>
        private readonly Meta<Lazy<ViewModel>, IViewModelMetadata>[] _viewModelMetadatas;
        /// <summary>
        /// Used to resolve command types that are only known once a report type has been found.
        /// </summary>
        private readonly ILifetimeScope _lifetimeScope;

        public ReportRibbonItemGenerationStrategy(Meta<Lazy<ViewModel>, IViewModelMetadata>[] viewModelMetadatas, ILifetimeScope lifetimeScope)
        {
            _viewModelMetadatas = viewModelMetadatas;
            _lifetimeScope = lifetimeScope;
        }

        public IEnumerable<RibbonItemDefinition> GetRibbonItemDefinitions()
        {
            // The Reports tab, whose All group holds the reports list.
            var tab = new RibbonLocations.ReportTab();
            // This is a deferred query, so the reflection runs again at each Any and Where below.
            // Attributes on base classes are ignored, and view models without the attribute add
            // nothing.
            var reports = _viewModelMetadatas.SelectMany(m => m.Metadata.ViewModelType.GetCustomAttributes(typeof(ReportAttribute), false).Cast<ReportAttribute>(), (m, a) => new ReportMetadata(a, m.Metadata.ViewModelType));
            var keyTips = GenerateReportAreaKeyTips();

            // Area is the outer loop, so definitions come out area by area, with the groups in
            // enum order inside each area.
            foreach (ReportArea area in Enum.GetValues(typeof(ReportArea)))
            {
                foreach (ReportGroup group in Enum.GetValues(typeof(ReportGroup)))
                {
                    // Pairs with no report are skipped, so no empty drop-down is made.
                    if (reports.Any(r => r.Attribute.Group == group && r.Attribute.Area == area))
                    {
                        yield return new RibbonItemDefinition(
                            new RibbonLocationGroup(tab, (int)group, group.ToDescription(), null),
                            sortOrder: 1,
                            item: CreateReportBarSubItem(area.ToSplitCamelCase(), area.ToDescription(), reports.Where(r => r.Attribute.Group == group && r.Attribute.Area == area), keyTips[area]),
                            tooltip: area.ToDescription()
                        );
                    }
                }
            }
        }

        /* Generate a mapping of report area => keytip, taken from the first character of the area's name.
         * Areas whose first characters clash all get a number tacked on instead ("P1", "P2" and so on).
         */
        private Dictionary<ReportArea, string> GenerateReportAreaKeyTips()
        {
            var result = new Dictionary<ReportArea, string>();

            foreach (ReportArea area in Enum.GetValues(typeof(ReportArea)))
            {
                result[area] = area.ToString().Substring(0, 1);
            }

            // For example, with three areas starting with C and two with P, the C areas become C1,
            // C2 and C3 and the P areas become P1 and P2, numbered in dictionary order. An area
            // with a unique letter keeps the single letter. The grouping reads all the single
            // letters before any of them is overwritten.
            result.GroupBy(i => i.Value).Where(i => i.Count() > 1).ForEach(i =>
            {
                var suffix = 1;

                i.ForEach(v => result[v.Key] = $"{i.Key}{suffix++}");
            });

            return result;
        }

        public BarItem CreateReportBarSubItem(string name, string tooltip, IEnumerable<ReportMetadata> reports, string keyTip)
        {
            // For a name of "Cost Schedule" the icon looked up is "CostScheduleReports.png"; the
            // client holds one for each report area.
            string iconName = $"{name.CleanForFileName().Replace(" ", "")}Reports.png";
            var subItem = new BarSubItem
            {
                Content = name,
                GlyphSize = GlyphSize.Large,
                LargeGlyph = Bitmap.TryLoadIcon(iconName),
                RibbonStyle = RibbonItemStyles.Large,
                Hint = tooltip,
            };

            // Buttons are added in the order the reports are enumerated, which follows the
            // injected view model array.
            AddReports(subItem, reports);

            return subItem;
        }

        private void AddReports(BarSubItem item, IEnumerable<ReportMetadata> reports)
        {
            foreach (var report in reports)
            {
                // For a report view model type R, this gives ActivateViewCommand<R>.
                var activationMethodFactory = typeof(ActivateViewCommand<>).MakeGenericType(report.ReportType);
                // Resolving through the scope injects the command's dependencies. The cast throws
                // if the closed type does not implement IActivateViewCommand.
                var activateReport = (IActivateViewCommand)_lifetimeScope.Resolve(activationMethodFactory);
                activateReport.RequiresProject = true;
                activateReport.ToolTip = report.Attribute.Name;

                // The content is an anonymous header and description pair rendered through the
                // template selector. Every button shares the same medium report icon.
                var barButtonItem = new BarButtonItem
                {
                    Content = new
                    {
                        Header = report.Attribute.Name,
                        Description = report.Attribute.Description
                    },

                    ContentTemplateSelector = new ClientInfrastructure.Views.RibbonItemTemplateSelector(),

                    GlyphSize = GlyphSize.Large,
                    Glyph = new System.Windows.Media.Imaging.BitmapImage(Icons.GetUrlFor(IconSize.Medium, "Report.png")),
                    Command = activateReport,
                };
                 
                item.Items.Add(barButtonItem);
            }
        }

        /// <summary>
        /// Pairs a report attribute with the view model type that carries it, with value equality
        /// over both.
        /// </summary>
        public struct ReportMetadata : IEquatable<ReportMetadata>
        {
            private readonly ReportAttribute _attribute;
            private readonly Type _reportType;

            public ReportMetadata(ReportAttribute attribute, Type reportType)
            {
                _attribute = attribute;
                _reportType = reportType;
            }

            public ReportAttribute Attribute => _attribute;

            public Type ReportType => _reportType;

            public override bool Equals(object obj)
            {
                if (ReferenceEquals(null, obj)) return false;
                return obj is ReportMetadata && Equals((ReportMetadata)obj);
            }

            public bool Equals(ReportMetadata other)
            {
                // Attribute.Equals compares the attributes' field values, so two separate
                // instances with the same values count as equal.
                return Equals(_attribute, other._attribute) && Equals(_reportType, other._reportType);
            }

            public override int GetHashCode()
            {
                unchecked
                {
                    // Null members hash to 0, as in default(ReportMetadata); unchecked lets the
                    // multiply by 397 wrap instead of throwing.
                    return ((_attribute != null ? _attribute.GetHashCode() : 0) * 397) ^ (_reportType != null ? _reportType.GetHashCode() : 0);
                }
            }

            public static bool operator ==(ReportMetadata left, ReportMetadata right)
            {
                return left.Equals(right);
            }

            public static bool operator !=(ReportMetadata left, ReportMetadata right)
            {
                return !left.Equals(right);
            }
        }
    }
}
