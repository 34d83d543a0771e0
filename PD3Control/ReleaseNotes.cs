/*
 * Holds one release-notes object, built from the assembly that contains this code when the class
 * is first used; Items and Show both forward to it.
 */
namespace PD3Control
{
    using ReleaseNotesLib.Classes;
    using System.Collections.Generic;
    using System.Reflection;

    public static class ReleaseNotes
    {
        public static List<ReleaseNotesItem> Items => notes.Items;

        public static void Show()
        {
            notes.Show();
        }

        private static ReleaseNotesLib.Classes.ReleaseNotes notes = new ReleaseNotesLib.Classes.ReleaseNotes(Assembly.GetExecutingAssembly());
    }
}
