namespace Calretec.ExpertEstimation.ClientInfrastructure.SavvyHelp.HelpItems.ProjectProperties.Spreading {
    using System;


    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class ProjectPropertiesSpreadingSavvyDescriptions {

        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal ProjectPropertiesSpreadingSavvyDescriptions() {
        }

        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Calretec.ExpertEstimation.ClientInfrastructure.SavvyHelp.HelpItems.ProjectProperties.Spreading.ProjectPropertiesSpreadingSavvyDescriptions", typeof(ProjectPropertiesSpreadingSavvyDescriptions).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Always round up.
        /// </summary>
        internal static string AlwaysRoundUp {
            get {
                return ResourceManager.GetString("AlwaysRoundUp", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Locked sell rates nominated values are subject to rounding.
        /// </summary>
        internal static string LockedSellRatesNominatedValuesAreSubjectToRounding {
            get {
                return ResourceManager.GetString("LockedSellRatesNominatedValuesAreSubjectToRounding", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Misclose threshold.
        /// </summary>
        internal static string MiscloseThreshold {
            get {
                return ResourceManager.GetString("MiscloseThreshold", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Page.
        /// </summary>
        internal static string Page {
            get {
                return ResourceManager.GetString("Page", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Rate only items use same rounding rules.
        /// </summary>
        internal static string RateOnlyItemsUseSameRoundingRules {
            get {
                return ResourceManager.GetString("RateOnlyItemsUseSameRoundingRules", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Sell rate rounding.
        /// </summary>
        internal static string SellRateRounding {
            get {
                return ResourceManager.GetString("SellRateRounding", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Sell total rounding.
        /// </summary>
        internal static string SellTotalRounding {
            get {
                return ResourceManager.GetString("SellTotalRounding", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Zero value target spread allocations.
        /// </summary>
        internal static string ZeroValueTargetSpreadAllocations {
            get {
                return ResourceManager.GetString("ZeroValueTargetSpreadAllocations", resourceCulture);
            }
        }
    }
}
