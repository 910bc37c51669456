/*
 * Holds the per-user preferences as settable properties, grouped with nested option, layout, token
 * and popup placement objects. The constructor creates the arrays, lists and nested objects, so a
 * fresh instance has none of those null. XmlIgnore on DefaultLayouts shows the class is meant for
 * XmlSerializer. That serializer runs this constructor before applying stored elements, so
 * settings missing from a saved file keep these defaults.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Xml.Serialization;
using Calretec.ExpertEstimation.ClientInfrastructure.Storage;
using Calretec.ExpertEstimation.Enums;


namespace Calretec.ExpertEstimation.ClientInfrastructure.Models.UserSettings
{
    public class UserSettingsModel : IUserPreferenceStoreType
    {
        public UserSettingsModel()
        {
            OptInToUsageReporting = false;
            IsFirstRun = true;
            // A new identifier is generated for every instance, including Default, so two new
            // instances share one only if it is assigned.
            AnonymousUserIdentifier = Guid.NewGuid().ToString();
            WindowState = WindowState.Normal;
            // Empty arrays rather than null let callers enumerate recent projects and attributes
            // without null checks.
            RecentProjects = new RecentProject[0];
            LastUsedDefaultTakeOffAttributes = Array.Empty<string>();
            UserTokensByServerTokenId = new List<UserTokensModel>();
            Layouts = new LayoutStore();
            DefaultLayouts = new LayoutStore();
            Options = new Models.Options.OptionsModel();
            MatrixOptions = new Models.Options.MatrixOptionsModel();
            ResourceSearchOptions = new Models.Options.ResourceSearchOptionsModel();
            CostEstimateAutosaveSettings = new Models.Options.CostEstimateAutosaveSettingsModel();
            DataRelayOptions = new Models.Options.DataRelayOptionsModel();
            PopupLocations = new PopupWindowLocationStore();
        }

        /// <summary>
        /// Created once, when the type is first used. It is a single shared object with public
        /// setters, so any change made through it is seen by every caller that reads Default.
        /// </summary>
        public static UserSettingsModel Default { get; } = new UserSettingsModel();

        public PopupWindowLocationStore PopupLocations { get; set; }

        /// <summary>
        /// This is to track when latest version was installed on machine
        /// </summary>
        public bool IsFirstRun { get; set; }

        public string InstallationId { get; set; }

        public string AnonymousUserIdentifier { get; set; }

        /// <summary>
        /// The constructor sets false, so this is null only after null is assigned, such as from
        /// stored data.
        /// </summary>
        public bool? OptInToUsageReporting { get; set; }

        public virtual string Theme { get; set; }

        public WindowState WindowState { get; set; }

        public WindowRestorationLocation WindowLocation { get; set; }

        public double PropertiesPaneWidth { get; set; }

        public RecentProject[] RecentProjects { get; set; }

        public string[] LastUsedDefaultTakeOffAttributes { get; set; }

        public LayoutStore Layouts { get; set; }

        /// <summary>
        /// XmlSerializer skips this store, so it never reaches the settings file and holds only
        /// what is set at runtime.
        /// </summary>
        [XmlIgnore]
        public LayoutStore DefaultLayouts { get; set; }

        public List<UserTokensModel> UserTokensByServerTokenId { get; set; }

        public string ProjectSummaryDirectUserColumnSelection { get; set; }

        public string ProjectSummaryOvereheadUserColumnSelection { get; set; }

        public bool ProjectSummaryDirectTotalRateColumnVisible { get; set; }

        public bool ProjectSummaryTotalCostRateColumnVisible { get; set; }

        public bool ProjectSummaryProjectTotalRateColumnVisible { get; set; }

        public bool ProjectSavePointsExportProject { get; set; }

        public bool ProjectSavePointsExportProjectIncludeSavePoints { get; set; }

        public Models.Options.OptionsModel Options { get; set; }

        public Models.Options.MatrixOptionsModel MatrixOptions { get; set; }
        
        public Models.Options.ResourceSearchOptionsModel ResourceSearchOptions { get; set; }
        
        public Models.Options.CostEstimateAutosaveSettingsModel CostEstimateAutosaveSettings { get; set; }

        public Models.Options.DataRelayOptionsModel DataRelayOptions { get; set; }
        /// <summary>
        /// The layout strings form six pairs of a current and a Default value, and the constructor
        /// sets none of them.
        /// </summary>
        public string DefaultQuoteResourcesLayout { get; set; }

        public string QuoteResourcesLayout { get; set; }
        public string DefaultUserColumnAnalysisLayout { get; set; }

        public string UserColumnAnalysisLayout { get; set; }
        public string DefaultResourceFlowAnalysisLayout { get; set; }

        public string ResourceFlowAnalysisLayout { get; set; }
        public string GlobalDefinesLayout { get; set; }
        public string DefaultGlobalDefinesLayout { get; set; }
        public string ProjectsLayout { get; set; }
        public string DefaultProjectsLayout { get; set; }
        public string MetricCalculationSheetLayout { get; set; }
        public string DefaultMetricCalculationSheetLayout { get; set; }

        /// <summary>
        /// The constructor does not set this, so it starts at the enum's zero value.
        /// </summary>
        public CashFlowDisplayPeriod ResourceFlowViewPeriod { get; set; }
    }
}
