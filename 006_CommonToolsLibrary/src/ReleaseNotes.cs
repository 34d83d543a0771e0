/*
 * Forwards static calls to one shared release-notes object, created once from this library's
 * assembly.
 */
using Classes = ReleaseNotesLib.Classes;
using System.Collections.Generic;
using System.Reflection;

namespace CommonToolsLibrary
{
    public static class ReleaseNotes
    {
        /// <summary>
        /// GetExecutingAssembly names this library's assembly, not the calling application's.
        /// </summary>
        private static Classes.ReleaseNotes notes = new Classes.ReleaseNotes(Assembly.GetExecutingAssembly());

        public static List<Classes.ReleaseNotesItem> Items => notes.Items;

        public static void Show() => notes.Show();

    }

}
