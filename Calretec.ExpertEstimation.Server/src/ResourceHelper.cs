/*
 * Reads resources embedded in an assembly's manifest, either as text or as raw bytes. The
 * one-argument overloads look in the assembly of whichever method called them and pass it on to
 * the two-argument overloads. The text path first turns a relative path into a manifest name with
 * FormatResourceName, and it returns null when no resource has that name.
 */
using System;
using System.IO;
using System.Reflection;

namespace Calretec.ExpertEstimation.Server
{
    public static class ResourceHelper
    {
        public static string GetEmbeddedResource(string resourceName)
        {
            // Assembly.GetCallingAssembly resolves to the assembly of the method that called this
            // wrapper, so callers find resources in their own assembly.
            return GetEmbeddedResource(resourceName, Assembly.GetCallingAssembly());
        }

        public static byte[] GetEmbeddedResourceAsBytes(string resourceName)
        {
            return GetEmbeddedResourceAsBytes(resourceName, Assembly.GetCallingAssembly());
        }

        public static string GetEmbeddedResource(string resourceName, Assembly assembly)
        {
            resourceName = FormatResourceName(assembly, resourceName);
            using (var resourceStream = assembly.GetManifestResourceStream(resourceName))
            {
                // A missing resource gives a null stream, which becomes a null result here rather
                // than an exception.
                if (resourceStream == null) return null;
                using (var resourceReader = new StreamReader(resourceStream))
                {
                    return resourceReader.ReadToEnd();
                }
            }
        }

        public static byte[] GetEmbeddedResourceAsBytes(string resourceName, Assembly assembly)
        {
            // The name must already be the full manifest name, because this overload passes it to
            // GetManifestResourceStream unchanged.
            using (var resourceStream = assembly.GetManifestResourceStream(resourceName))
            {
                var ar = new byte[resourceStream.Length];
                resourceStream.Read(ar, 0, ar.Length);
                return ar;
            }
        }

        static string FormatResourceName(Assembly assembly, string resourceName)
        {
            // The name is prefixed with the assembly's simple name, and separators become dots.
            // For example, "Content/My File.rtf" in assembly A becomes "A.Content.My_File.rtf".
            return assembly.GetName().Name + "." + resourceName.Replace(" ", "_").Replace("\\", ".").Replace("/", ".");
        }
    }
}
