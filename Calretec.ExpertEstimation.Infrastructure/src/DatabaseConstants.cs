/*
 * Holds the table, column and index names as shared string constants, so code that builds or reads
 * the database uses one spelling of each name.
 */
namespace Calretec.ExpertEstimation.Infrastructure
{
    public static class DatabaseConstants
    {
        public const string InformationTable = "Information";
        public const string DocumentsTable = "Documents";
        public const string AttachmentsTable = "Attachments";
        public const string ArchiveProjectsTable = "Archives";

        public const string IdColumn = "Id";
        public const string KeyColumn = "Key";
        public const string DataColumn = "Data";
        /// <summary>
        /// DateCreated has no Column suffix, unlike the other column names, so search for it by its
        /// bare name.
        /// </summary>
        public const string DateCreated = "DateCreated";

        public const string ServerVersion = "ServerVersion";
        public const string SchemaVersion = "SchemaVersion";

        public const string NameColumn = "Name";
        public const string FilenameColumn = "Filename";
        public const string MimeTypeColumn = "MimeType";

        public const string ByIdIndex = "ById";
        public const string ByKeyIndex = "ByKey";
    }
}
