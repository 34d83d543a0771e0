using System.Collections.Generic;
using System.Reflection;
using ReleaseNotesLib.Classes;

namespace Keyboard {
    /// <summary>
    /// Contains methods for showing release notes.
    /// </summary>
    public static class ReleaseNotes {
        /// <summary>
        /// Built once, on first use of this class, from the assembly holding this code, so the
        /// notes read are this application's own rather than the caller's.
        /// </summary>
        private static ReleaseNotesLib.Classes.ReleaseNotes notes =
            new ReleaseNotesLib.Classes.ReleaseNotes(Assembly.GetExecutingAssembly());

        /// <summary>
        /// A getter for the release notes items.
        /// </summary>
        public static List<ReleaseNotesItem> Items {
            get { return notes.Items; }
        }

        /// <summary>
        /// Shows the release notes.
        /// </summary>
        public static void Show() {
            // Display is left entirely to the library.
            notes.Show();
        }
    }
}
