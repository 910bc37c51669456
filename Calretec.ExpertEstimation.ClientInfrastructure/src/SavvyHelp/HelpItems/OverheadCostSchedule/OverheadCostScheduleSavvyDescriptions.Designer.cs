namespace Calretec.ExpertEstimation.ClientInfrastructure.SavvyHelp.HelpItems.OverheadCostSchedule {
    using System;


    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class OverheadCostScheduleSavvyDescriptions {

        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal OverheadCostScheduleSavvyDescriptions() {
        }

        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Calretec.ExpertEstimation.ClientInfrastructure.SavvyHelp.HelpItems.OverheadCostSchedule.OverheadCostScheduleSavvyDescriptions", typeof(OverheadCostScheduleSavvyDescriptions).Assembly);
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
        ///   Looks up a localized string similar to Anticipated rate.
        /// </summary>
        internal static string AnticipatedRate {
            get {
                return ResourceManager.GetString("AnticipatedRate", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Anticipated total.
        /// </summary>
        internal static string AnticipatedTotal {
            get {
                return ResourceManager.GetString("AnticipatedTotal", resourceCulture);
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
        ///   Looks up a localized string similar to Estimate represents.
        /// </summary>
        internal static string EstimateRepresents {
            get {
                return ResourceManager.GetString("EstimateRepresents", resourceCulture);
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
        ///   Looks up a localized string similar to Excluded.
        /// </summary>
        internal static string Excluded {
            get {
                return ResourceManager.GetString("Excluded", resourceCulture);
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
        ///   Looks up a localized string similar to Information.
        /// </summary>
        internal static string Information {
            get {
                return ResourceManager.GetString("Information", resourceCulture);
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
        ///   Looks up a localized string similar to Item state.
        /// </summary>
        internal static string ItemState {
            get {
                return ResourceManager.GetString("ItemState", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Item type.
        /// </summary>
        internal static string ItemType {
            get {
                return ResourceManager.GetString("ItemType", resourceCulture);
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
        ///   Looks up a localized string similar to Resource description.
        /// </summary>
        internal static string ResourceDescription {
            get {
                return ResourceManager.GetString("ResourceDescription", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Resource rate.
        /// </summary>
        internal static string ResourceRate {
            get {
                return ResourceManager.GetString("ResourceRate", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Resource type.
        /// </summary>
        internal static string ResourceType {
            get {
                return ResourceManager.GetString("ResourceType", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Resource unit.
        /// </summary>
        internal static string ResourceUnit {
            get {
                return ResourceManager.GetString("ResourceUnit", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Window.
        /// </summary>
        internal static string Window {
            get {
                return ResourceManager.GetString("Window", resourceCulture);
            }
        }
    }
}
