/*
 * Declares the ribbon tabs as nested tab classes, with their groups nested inside them. Each
 * group's parameterless constructor creates a new instance of its tab, so attributes can name a
 * location by type and create it through Activator. Because every use builds new objects, the
 * global builder matches tabs and groups by sort order, name and key tip instead of by reference.
 */
namespace Calretec.ExpertEstimation.ClientInfrastructure.Ribbon;

/// <summary>
/// Describes the ribbon locations for ribbon actions.
/// </summary>
public abstract class RibbonLocations
{
    /// <summary>
    /// Each read returns a new instance, so two reads are never the same reference, though they are
    /// equal by value.
    /// </summary>
    public static RibbonLocationGroup DefaultGroup
    {
        get
        {
            return new DefaultTab.DefaultGroup();
        }
    }

    /// <summary>
    /// Sort order 0 with a null name and key tip. It is the tab used for attributes that give no
    /// location.
    /// </summary>
    public class DefaultTab : RibbonLocationTab
    {
        public DefaultTab()
            : base(0, null, null)
        {
        }

        public class DefaultGroup : RibbonLocationGroup
        {
            public DefaultGroup()
                : base(new DefaultTab(), 0, null, null)
            {
            }
        }
    }

    /// <summary>
    /// It shares sort order 0 with DefaultTab, and the name keeps them apart when grouping. Between
    /// tabs with equal sort order, the ordering is stable and keeps the order in which each tab
    /// first appears among the definitions.
    /// </summary>
    public class HomeTab : RibbonLocationTab
    {
        public HomeTab()
            : base(0, "Home", "H")
        {
        }

        public class DefaultGroup : RibbonLocationGroup
        {
            public DefaultGroup()
                : base(new HomeTab(), 0, "General", "G")
            {
            }
        }

        public class ProjectDetailsGroup : RibbonLocationGroup
        {
            public ProjectDetailsGroup()
                : base(new HomeTab(), 1, "Project Details", "P")
            {
            }
        }

        public class ResourcesGroup : RibbonLocationGroup
        {
            public ResourcesGroup()
                : base(new HomeTab(), 2, "Resources", "E")
            {
            }
        }

        public class ProjectDataGroup : RibbonLocationGroup
        {
            public ProjectDataGroup()
                : base(new HomeTab(), 3, "Project Data", "D")
            {
            }
        }

        public class SpreadingGroup : RibbonLocationGroup
        {
            public SpreadingGroup()
                : base(new HomeTab(), 4, "Spreading", "S")
            {
            }
        }

        public class MatricesGroup : RibbonLocationGroup
        {
            public MatricesGroup()
                : base(new HomeTab(), 5, "Matrix", "M")
            {
            }
        }

        public class CodingGroup : RibbonLocationGroup
        {
            public CodingGroup()
                : base(new HomeTab(), 6, "Coding", "C")
            {
            }
        }

        public class MetricsGroup : RibbonLocationGroup
        {
            public MetricsGroup()
                : base(new HomeTab(), 7, "Metrics", "T")
            {
            }
        }

        public class CashFlowGroup : RibbonLocationGroup
        {
            public CashFlowGroup()
                : base(new HomeTab(), 8, "Cash Flow", "F")
            {
            }
        }

        /// <summary>
        /// Sort order 10 leaves a gap after Cash Flow at 8, so Help sorts last within the tab.
        /// </summary>
        public class HelpGroup : RibbonLocationGroup
        {
            public HelpGroup()
                : base(new HomeTab(), 10, "Help", "H")
            { }
        }
    }

    /// <summary>
    /// Items placed in this tab's DefaultGroup make IsEnabledInThisEnvironment return false.
    /// </summary>
    public class DebugTab : RibbonLocationTab
    {
        public DebugTab()
            : base(10, "Debug", "D")
        {
        }

        /// <summary>
        /// It has a null name and key tip, like the default group.
        /// </summary>
        public class DefaultGroup : RibbonLocationGroup
        {
            public DefaultGroup()
                : base(new DebugTab(), 0, null, null)
            {
            }
        }
    }

    /// <summary>
    /// Sort order 800 puts this tab after Home, Default and Debug.
    /// </summary>
    public class ManageTab : RibbonLocationTab
    {
        public ManageTab()
            : base(800, "Manage", "M")
        {
        }

        public class GeneralGroup : RibbonLocationGroup
        {
            public GeneralGroup()
                : base(new ManageTab(), 0, "General", "G")
            {
            }
        }
    }

    /// <summary>
    /// AnalysisTab and ReportTab both use 900, so their relative order depends on which tab's
    /// definitions appear first.
    /// </summary>
    public class AnalysisTab : RibbonLocationTab
    {
        public AnalysisTab()
            : base(900, "Analysis", "A")
        {
        }

        /// <summary>
        /// Key tips in this tab are up to two letters long.
        /// </summary>
        public class CostFlowGroup : RibbonLocationGroup
        {
            public CostFlowGroup()
                : base(new AnalysisTab(), 0, "Cost Flow", "CF")
            {
            }
        }

        public class CodeAnalysisGroup : RibbonLocationGroup
        {
            public CodeAnalysisGroup()
                : base(new AnalysisTab(), 1, "Code Analysis", "CA")
            {
            }
        }

        /// <summary>
        /// Sort order 2 is shared with CurrencyAnalysisGroup and EscalationAnalysisGroup. The
        /// different names keep them as separate groups, and their order among one another follows
        /// their first appearance.
        /// </summary>
        public class UserColumnAnalysisGroup : RibbonLocationGroup
        {
            public UserColumnAnalysisGroup()
                : base(new AnalysisTab(), 2, "Schedule Analysis", "UC")
            {
            }
        }

        public class ProjectAnalysisGroup : RibbonLocationGroup
        {
            public ProjectAnalysisGroup()
                : base(new AnalysisTab(), 3, "Project Analysis", "PA")
            {
            }
        }

        public class CurrencyAnalysisGroup : RibbonLocationGroup
        {
            public CurrencyAnalysisGroup()
                : base(new AnalysisTab(), 2, "Currencies", "C")
            {
            }
        }

        public class EscalationAnalysisGroup : RibbonLocationGroup
        {
            public EscalationAnalysisGroup()
                : base(new AnalysisTab(), 2, "Escalation", "E")
            {
            }
        }
    }

    public class ReportTab : RibbonLocationTab
    {
        public ReportTab()
            : base(900, "Reports", "R")
        {
        }

        /// <summary>
        /// The only group in ReportTab, at sort order 1.
        /// </summary>
        public class All : RibbonLocationGroup
        {
            public All()
                : base(new ReportTab(), 1, "All", "A")
            {
            }
        }
    }
}
