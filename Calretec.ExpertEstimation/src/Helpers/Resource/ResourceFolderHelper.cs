/*
 * Validates a backslash-separated resource folder path whose first segment must parse as a
 * ResourceType. It reports the path with that first segment trimmed, the parsed type and an error
 * message. GetResourceTypeForFolderPath runs the same validation and keeps only the type.
 */
using Calretec.ExpertEstimation.Extensions;
using System;
using System.Linq;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Helpers.Resource
{
    public class ResourceFolderHelper
    {
        public static bool IsValidResourceFolderPath(
            string folderPath,
            out string sanitizedFolderPath,
            out ResourceType resourceType,
            out string errorMessage)
        {
            errorMessage = string.Empty;
            // Group is the out value when the method returns before parsing.
            resourceType = ResourceType.Group;
            sanitizedFolderPath = folderPath;

            // Null or blank input returns false with an empty error message.
            if (string.IsNullOrWhiteSpace(folderPath))
                return false;

            var folderPathSegments = folderPath.Split('\\');

            // First one must be the ResourceType / Category
            folderPathSegments[0] = folderPathSegments[0].Trim();
            // Only the first segment is trimmed; subfolder segments keep their surrounding spaces.
            sanitizedFolderPath = string.Join("\\", folderPathSegments);

            // EnumHelper.TryParse runs with its defaults: case is ignored and numeric text is
            // rejected, so "1" fails.
            if (!EnumHelper.TryParse(folderPathSegments[0], out resourceType))
            {
                errorMessage = $"Invalid Type\\Category '{folderPathSegments[0]}'.";
                return false;
            }

            if (folderPathSegments.Length == 1)
                return true;

            // A blank or whitespace-only subfolder makes the path invalid; a trailing backslash
            // counts, because it leaves an empty last segment.
            var anyBlankSubfolder = folderPathSegments.Skip(1).Any(string.IsNullOrWhiteSpace);
            errorMessage = anyBlankSubfolder ? "Type\\Category Subfolder cannot be blank" : errorMessage;

            return errorMessage.IsNullOrEmpty();
        }

        public static ResourceType? GetResourceTypeForFolderPath(string folderPath) =>
            !IsValidResourceFolderPath(folderPath, out _, out var resourceType, out _)
                ? null
                : (ResourceType?)resourceType;
    }
}
