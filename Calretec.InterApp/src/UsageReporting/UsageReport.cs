using System;
using System.Linq;
using Calretec.InterApp.SystemInformation;

namespace Calretec.InterApp.UsageReporting
{
    /// <summary>
    /// This class has no [DataContract], so the serializer writes every public read-write property
    /// under its own name. Renaming a property changes the JSON keys the server receives. A null
    /// UsageEvents array or SystemInformation is written as JSON null, not left out. All timestamps
    /// are meant to be UTC. The properties do not convert them, so the caller must set UTC values.
    /// </summary>
    public class AnonymousUsageReport
    {
        /// <summary>
        /// A unique anonymous identifier that identifies an installation. This identifier will change
        /// during the lifetime of machine, as the application can be uninstalled and re-installed.
        /// </summary>
        public string AnonymousInstallationIdentifier { get; set; }

        /// <summary>
        /// A unique anonymous identifier that identifies a user (such as staff member of a subscriber) 
        /// who interacts with the application.        
        /// </summary>
        public string AnonymousUserIdentifier { get; set; }

        /// <summary>
        /// A unique anonymous identifier that identifies a session of user interaction with the application.
        /// A user may have one or more sessions, so that single or repeat user session can be tracked.
        /// </summary>
        public Guid SessionIdentifier { get; set; }

        /// <summary>
        /// The name of application sending the report. This is unique to the software (such as FieldPro Mobile) 
        /// and is separate from the product name used in the licencing services (while they are used both for
        /// licensing and usage reporting, they can be different).
        /// </summary>
        public string Application { get; set; }

        /// <summary>
        /// The version of application sending the report.
        /// </summary>
        public string ApplicationVersion { get; set; }

        /// <summary>
        /// Abstract summary of the host computer system. This is used to identify anonymous usage patterns
        /// in different hardware configurations. 
        /// </summary>
        public ComputerSystem SystemInformation { get; set; }

        /// <summary>
        /// The UTC date and time the application started. This timestamp is relative to date and time information
        /// specified for each of the recorded UsageEvents.
        /// </summary>
        public DateTime StartedAtUtc { get; set; }

        /// <summary>
        /// The date and time the application ended. This timestamp is relative to date and time information
        /// specified for each of the recorded UsageEvents.
        /// </summary>
        public DateTime EndedAtUtc { get; set; }

        /// <summary>
        /// A list of usage events recorded by an application. Each event represents an application feature being used and
        /// the type of way it is used (such as saving a field map into database).
        /// </summary>
        public UsageEvent[] UsageEvents { get; set; }
    }

    /// <summary>
    /// One recorded use of a feature. Like the report, it is serialized by property name, so
    /// renames change the wire format. Action may be null when no kind of use applies.
    /// </summary>
    public class UsageEvent
    {
        /// <summary>
        /// The date and time this event occurred. This timestamp is relative to StartedAtUtc and EndedAtUtc specified 
        /// in the AnonymousUsageReport.
        /// </summary>
        public DateTime UsedAtUtc { get; set; }

        /// <summary>
        /// A description of application feature that has been used, such as "Import Shape File" or "Objects/Search".
        /// </summary>
        public string Function { get; set; }

        /// <summary>
        /// A description of usage of the function, such as "Open", "Save" or "Analyze". This property is optional.
        /// </summary>
        public string Action { get; set; }
    }
}
