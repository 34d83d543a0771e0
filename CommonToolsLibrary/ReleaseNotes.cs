using ReleaseNotesLib;
using ReleaseNotesLib.Classes;
using System.Reflection;
using System.Collections.Generic;

namespace CommonToolsLibrary
{
    /// <summary>
    /// static class for easy handling of Release Notes With package ReleaseNotesLibrary
    /// </summary>
    public static class ReleaseNotes
    {
        /// <summary>
        /// Built once, on first use of the class. It reads from the assembly that contains this
        /// class, not from the calling application's assembly.
        /// </summary>
        private static ReleaseNotesLib.Classes.ReleaseNotes notes = new ReleaseNotesLib.Classes.ReleaseNotes(Assembly.GetExecutingAssembly());

        /// <summary>
        /// All the release note items in a List variable
        /// </summary>
        public static List<ReleaseNotesItem> Items { get => notes.Items; }

        /// <summary>
        /// Shows a windows forms where the Release notes are displayed
        /// </summary>
        public static void Show() { notes.Show(); }
        
    }
}
