/*
 * Deletes save data: the PrefsSave folder, then every sibling folder whose name contains "_save_";
 * one entry point also quits the application.
 */
using System.IO;
using UnityEngine;

namespace Garnodor
{
	public static class Common
	{
		public static void DeleteAllSaveAndQuit()
		{
			DeleteAllSave();
			Application.Quit();
		}

		public static void DeleteAllSave()
		{
			DeleteFiles(PrefsSave.FileDir);
		}

		public static void DeleteFiles(string sourceDir)
		{
			if (!Directory.Exists(sourceDir))
			{
				return;
			}

			Directory.Delete(sourceDir, true);
			// Keeps the text through the last '/', so ".../PrefsSave" gives ".../" and the scan
			// covers its siblings.
			string parentDir = sourceDir.Substring(0, sourceDir.LastIndexOf('/') + 1);
			foreach (var folder in Directory.GetDirectories(parentDir))
			{
				string folderName = folder.Substring(folder.LastIndexOf('\\') + 1);
				if (folderName.Contains("_save_"))
				{
					Directory.Delete(folder, true);
				}
			}
		}
	}
}
