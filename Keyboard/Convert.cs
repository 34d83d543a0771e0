/*
 * Filters a directory's files against a comma-separated extension list through an extension method
 * on DirectoryInfo; Filter pairs a display name with such a list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;

namespace Keyboard
{
  internal class Filter
  {
    public string Name;
    public string Extensions;

    public Filter()
    {
    }

    public Filter(string name, string extensions)
    {
      Name = name;
      Extensions = extensions;
    }
  }

  static class MyClass
  {
    /// <param name="extensions">Extensions separated by , ex: .png,.jpg,.jpeg</param>
    public static IEnumerable<FileInfo> GetFilesByExtensions(this DirectoryInfo dir, string extensions)
    {
      // A null, empty or blank list returns every file, read at once into an array.
      if (string.IsNullOrWhiteSpace(extensions))
        return dir.GetFiles();
      // Removing '*' turns patterns like '*.png' into '.PNG'. Upper-casing here and on each file's
      // extension makes the match case-insensitive.
      extensions = extensions.Replace("*", string.Empty).ToUpper();
      IEnumerable<FileInfo> files = dir.EnumerateFiles();
      // Each file extension must equal one entry of the comma-separated list.
      string[] list = extensions.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(e => e.Trim()).ToArray();
      // Lazy: the directory is read only when the result is enumerated. For example, '.txt' keeps
      // 'A.TXT' but not 'a.txt.bak'.
      return files.Where(f => list.Contains(f.Extension.ToUpper()));

    }


  }
}
