using UnityEngine;

namespace Garnodor
{
	public static class PrefsSave
	{
		/// <summary>
		/// The save folder, '/'-separated, under the persistent data path.
		/// </summary>
		public static string FileDir => Application.persistentDataPath + "/PrefsSave";
	}
}
