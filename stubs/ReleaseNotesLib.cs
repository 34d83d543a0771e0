// Stand-in for the outside library ReleaseNotesLib (ReleaseNotesLib.Classes.ReleaseNotes and
// ReleaseNotesItem), called by every part's ReleaseNotes class. It reads the name and version of
// the assembly it is given; Show lists them in a plain window.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;

namespace ReleaseNotesLib.Classes
{
    public class ReleaseNotesItem
    {
        public string Name { get; set; }
        public string Version { get; set; }

        public override string ToString() { return Name + " " + Version; }
    }

    public class ReleaseNotes
    {
        private readonly string title;

        public List<ReleaseNotesItem> Items { get; } = new List<ReleaseNotesItem>();

        /// <summary>Never throws: it runs in static field initialisers.</summary>
        public ReleaseNotes(Assembly assembly)
        {
            try
            {
                AssemblyName name = assembly.GetName();
                title = name.Name;
                Items.Add(new ReleaseNotesItem { Name = name.Name, Version = name.Version.ToString() });
            }
            catch (Exception)
            {
                title = "Release notes";
            }
        }

        public void Show()
        {
            using (var form = new Form { Text = title, Width = 400, Height = 300 })
            {
                var list = new ListBox { Dock = DockStyle.Fill };
                foreach (ReleaseNotesItem item in Items)
                    list.Items.Add(item);
                form.Controls.Add(list);
                form.ShowDialog();
            }
        }
    }
}
