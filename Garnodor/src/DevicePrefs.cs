using UnityEngine;

namespace Garnodor
{
	/// <summary>
	/// Wrapper for <see cref="PlayerPrefs"/> that saves values that are device specific instead of being a part of the game's data save.
	/// </summary>
	public static class DevicePrefs
	{
		/// <summary>
		/// Key prefix that contains a device ID.
		/// </summary>
		private static readonly string _keyPrefix = $"dev_{SystemInfo.deviceUniqueIdentifier}_";

		/// <summary>
		/// A random string that corresponds to nothing to overcome a <see cref="PlayerPrefs"/> bug.
		/// </summary>
		private const string unexistingString = "HATTORIHANZO12";

		/// <summary>
		/// Combine a value with the device prefix.
		/// </summary>
		private static string PerDeviceKey(string key) => $"{_keyPrefix}{key}";

		public static string GetString(string key, string defaultValue)
		{
			// Example: key "volume" becomes "dev_<device id>_volume", so values written under
			// another device identifier are not found.
			var deviceKey = PerDeviceKey(key);

			// The sentinel stands for a missing key, so a stored value equal to it also reads as
			// defaultValue.
			var returned = PlayerPrefs.GetString(deviceKey, unexistingString);
			return returned == unexistingString ? defaultValue : returned;
		}

		public static void SetString(string key, string value)
		{
			var deviceKey = PerDeviceKey(key);

			PlayerPrefs.SetString(deviceKey, value);
		}

		public static int GetInt(string key, int defaultValue = 0)
		{
			var deviceKey = PerDeviceKey(key);

			return PlayerPrefs.GetInt(deviceKey, defaultValue);
		}

		public static void SetInt(string key, int value)
		{
			var deviceKey = PerDeviceKey(key);

			PlayerPrefs.SetInt(deviceKey, value);
		}

		public static float GetFloat(string key, float defaultValue = 0)
		{
			var deviceKey = PerDeviceKey(key);

			return PlayerPrefs.GetFloat(deviceKey, defaultValue);
		}

		public static void SetFloat(string key, float value)
		{
			var deviceKey = PerDeviceKey(key);

			PlayerPrefs.SetFloat(deviceKey, value);
		}

		public static bool GetBool(string key, bool defaultValue = false)
		{
			var deviceKey = PerDeviceKey(key);

			var returned = PlayerPrefs.GetInt(deviceKey, defaultValue ? 1 : 0);
			// Only a stored 1 reads as true; any other int, such as 2, reads as false.
			return returned == 1;
		}

		public static void SetBool(string key, bool value)
		{
			var deviceKey = PerDeviceKey(key);

			PlayerPrefs.SetInt(deviceKey, value ? 1 : 0);
		}

		public static bool HasKey(string key)
		{
			var deviceKey = PerDeviceKey(key);

			// Checks the prefixed key, so plain PlayerPrefs entries with the same name do not
			// count.
			return PlayerPrefs.HasKey(deviceKey);
		}
	}
}
