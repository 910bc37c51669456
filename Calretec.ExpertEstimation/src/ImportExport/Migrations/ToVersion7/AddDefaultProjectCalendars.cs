/*
 * Adds a CashFlowSettings element holding two default calendars to an export document. Migrate
 * builds the whole CashFlowSettings/Calendars/Calendar subtree in memory, with each Calendar
 * filled by CreateCalendarElement. It then hands the finished subtree to InsertOrderedNode in a
 * single call. The document passed in is changed and returned as the same instance.
 */
using System;
using System.Xml;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.ImportExport.Migrations.ToVersion7
{
    [Migrator(7)]
    // ReSharper disable once UnusedType.Global
    public sealed class AddDefaultProjectCalendars : IExportModelMigration
    {
        /// <summary>
        /// Every element created here uses this URI, the same namespace that the version 81 legacy
        /// data contracts mostly declare.
        /// </summary>
        private const string Namespace = "http://calretec.com.au/ExpertEstimation";

        public XmlDocument Migrate(XmlDocument source)
        {
            // A null document, or one with no root element, is returned untouched, so null stays
            // null.
            if (source != null && source.DocumentElement != null)
            {
                XmlElement cashFlowSettingsElement = source.CreateElement("CashFlowSettings", Namespace);
                XmlElement calendarsElement = source.CreateElement("Calendars", Namespace);

                XmlNode fiveDayCalendarElement = CreateCalendarElement(
                    source, 
                    "5 Day Week", 
                    Weekdays.Monday | Weekdays.Tuesday | Weekdays.Wednesday | Weekdays.Thursday | Weekdays.Friday);

                XmlNode sevenDayCalendarElement = CreateCalendarElement(
                    source, 
                    "7 Day Week", 
                    Weekdays.Sunday | Weekdays.Monday | Weekdays.Tuesday | Weekdays.Wednesday | Weekdays.Thursday | Weekdays.Friday | Weekdays.Saturday);

                calendarsElement.AppendChild(fiveDayCalendarElement);
                calendarsElement.AppendChild(sevenDayCalendarElement);
                cashFlowSettingsElement.AppendChild(calendarsElement);

                source.InsertOrderedNode(cashFlowSettingsElement);
            }

            return source;
        }

        private static XmlNode CreateCalendarElement(XmlDocument source, string name, Weekdays workingDays)
        {
            XmlElement calendarElement = source.CreateElement("Calendar", Namespace);
            XmlElement idElement = source.CreateElement("Id", Namespace);
            XmlElement nameElement = source.CreateElement("Name", Namespace);
            XmlElement workingDaysElement = source.CreateElement("WorkingDays", Namespace);

            // A fresh GUID is drawn per call, so migrating two copies of one document gives their
            // calendars different ids.
            idElement.InnerText = Guid.NewGuid().ToString();
            nameElement.InnerText = name;
            // ToSerializableString turns the flag combination into text; the 5 day calendar passes
            // Monday to Friday, the 7 day one all seven days.
            workingDaysElement.InnerText = workingDays.ToSerializableString();

            calendarElement.AppendChild(idElement);
            calendarElement.AppendChild(nameElement);
            calendarElement.AppendChild(workingDaysElement);

            return calendarElement;
        }
    }
}
