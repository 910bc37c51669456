namespace Calretec.ExpertEstimation.ClientInfrastructure.SavvyHelp.HelpItems.SpreadResults {
    using System;


    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class SpreadResultsSavvyDescriptions {

        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal SpreadResultsSavvyDescriptions() {
        }

        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Calretec.ExpertEstimation.ClientInfrastructure.SavvyHelp.HelpItems.SpreadResults.SpreadResultsSavvyDescriptions", typeof(SpreadResultsSavvyDescriptions).Assembly);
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
        ///   Looks up a localized string similar to Description.
        /// </summary>
        internal static string Description {
            get {
                return ResourceManager.GetString("Description", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Effective markup.
        /// </summary>
        internal static string EffectiveMarkup {
            get {
                return ResourceManager.GetString("EffectiveMarkup", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Estimated rate.
        /// </summary>
        internal static string EstimatedRate {
            get {
                return ResourceManager.GetString("EstimatedRate", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Estimated total.
        /// </summary>
        internal static string EstimatedTotal {
            get {
                return ResourceManager.GetString("EstimatedTotal", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Formula.
        /// </summary>
        internal static string Formula {
            get {
                return ResourceManager.GetString("Formula", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Hidden spread.
        /// </summary>
        internal static string HiddenSpread {
            get {
                return ResourceManager.GetString("HiddenSpread", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Item number.
        /// </summary>
        internal static string ItemNumber {
            get {
                return ResourceManager.GetString("ItemNumber", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Line number.
        /// </summary>
        internal static string LineNumber {
            get {
                return ResourceManager.GetString("LineNumber", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Margin spread.
        /// </summary>
        internal static string MarginSpread {
            get {
                return ResourceManager.GetString("MarginSpread", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Overhead spread.
        /// </summary>
        internal static string OverheadSpread {
            get {
                return ResourceManager.GetString("OverheadSpread", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Sell rate.
        /// </summary>
        internal static string SellRate {
            get {
                return ResourceManager.GetString("SellRate", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Sell total.
        /// </summary>
        internal static string SellTotal {
            get {
                return ResourceManager.GetString("SellTotal", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Sell total including tax.
        /// </summary>
        internal static string SellTotalIncludingTax {
            get {
                return ResourceManager.GetString("SellTotalIncludingTax", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Tax amount.
        /// </summary>
        internal static string TaxAmount {
            get {
                return ResourceManager.GetString("TaxAmount", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Unit.
        /// </summary>
        internal static string Unit {
            get {
                return ResourceManager.GetString("Unit", resourceCulture);
            }
        }
    }
}
