/*
 * Deletes everything inside a directory while keeping the directory itself.
 */
using System.IO;
using System.IO.Abstractions;

namespace Calretec.ProductSelector.Core.Extensions;

public static class DirectoryInfoExtensions
{
  public static void Empty(this IDirectoryInfo directory)
  {
    // Files at every depth go first; each top-level subfolder is then deleted recursively, taking
    // its emptied nested folders with it.
    IFileInfo[] files = directory.GetFiles("*", SearchOption.AllDirectories);

    foreach (IFileInfo file in files)
    {
      file.Delete();
    }

    IDirectoryInfo[] subDirectories = directory.GetDirectories();

    foreach (IDirectoryInfo subDirectory in subDirectories)
    {
      subDirectory.Delete(true);
    }
  }
}
