/*
 * Exposes the release notes of this assembly through one shared ReleaseNotesLib instance, offering
 * its item list and a Show call.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using System.Windows;
using System.Reflection;
using ReleaseNotesLib.Classes;

namespace DXFConversion
{
	public static class ReleaseNotes
	{
		public static List<ReleaseNotesItem> Items => notes.Items;

		private static ReleaseNotesLib.Classes.ReleaseNotes notes = new ReleaseNotesLib.Classes.ReleaseNotes(Assembly.GetExecutingAssembly());

		public static void Show()
		{
			notes.Show();
		}
	}
}
