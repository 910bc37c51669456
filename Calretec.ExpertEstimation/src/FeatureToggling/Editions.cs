/*
 * License editions as bit flags, so one value holds several editions combined with | and tested
 * with & or HasFlag.
 */
using System;
using System.ComponentModel;

namespace Calretec.ExpertEstimation.FeatureToggling
{
    [Flags]
    public enum Editions
    {
        /// <summary>
        /// Zero sets no bits, so HasFlag(None) is true for every value; compare with == to test for
        /// None.
        /// </summary>
        [Description("Unregistered")]
        None = 0,
        ReadOnly = 1 << 0,
        Management = 1 << 1,
        Excelerate = 1 << 2,
        Express = 1 << 3,
        Genesis = 1 << 4,
        Evolution = 1 << 5,
        [Description("In Development")]
        InDevelopment = 1 << 6,
        /// <summary>
        /// 65535 sets the low 16 bits, so All covers ReadOnly (1 &lt;&lt; 0) through Directory (1
        /// &lt;&lt; 15).
        /// </summary>
        All = 65535,
        Professional = 1 << 7,
        Advanced = 1 << 8,
        ApplicationWithAnalytics = 1 << 9,
        Enterprise = 1 << 10,
        GigaTon = 1 << 11,
        QTO = 1 << 12,
        ExpertEstimationLibrary = 1 << 13,
        MICET = 1 << 14,
        /// <summary>
        /// Any edition: the same set as All.
        /// </summary>
        Any = All,
        Directory = 1 << 15,
        Studio = 1 << 16,
        Consultant = 1 << 17,
        PLATINUM = 1 << 18,
        Project = 1 << 19,
        Elite = 1 << 20,
        CSE = 1 << 21,
        PerformanceCostManagement = 1 << 22,
        UnitCost = 1 << 23,
        JobCosting = 1 << 24,
        Complete = 1 << 25,
        Premium = 1 << 26,
        /// <summary>
        /// Same bit as Premium, so both names test the same flag.
        /// </summary>
        PremiumEdition = Premium,
        Freeform = 1 << 27
    }
}
