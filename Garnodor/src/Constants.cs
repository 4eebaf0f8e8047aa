/*
 * Holds shared service endpoints, log severity levels and small Serializable data shapes that
 * Unity can show and save in the inspector.
 */
using UnityEngine;
using System;
using UnityEngine.SceneManagement;

namespace Garnodor
{
    public static class Constants
    {
        public const string FRONTEND_ENDPOINT = "https://tools.sample.example/";

        public const string BACKEND_ENDPOINT = "https://backend.tools.sample.example/";
    }

	[Serializable]
	public struct ExperimentElement
	{
		public string ExperimentID;
		/// <summary>
		/// Range only clamps the inspector slider to 0..1; values set from code are not clamped.
		/// </summary>
		[Range(0,1)]
		public float Percent;
	}

	[Serializable]
	public struct ABTestElement
	{
		public string Name;
		[Range(0,1)]
		public float Percent;
		[Range(1,10)]
		public int GroupCount;
	}

    public enum LogLevel
    {
        DEBUG,
        WARNING,
        ERROR,
        FATAL,
    }

    [Serializable]
    public class EventTokenInfo
	{
		public int count = -1;
		public string adjustToken;
		public string firebaseToken;
	}

}
