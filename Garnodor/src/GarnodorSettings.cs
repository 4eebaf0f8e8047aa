/*
 * Holds project settings as a ScriptableObject reached through the lazy ins property, which loads
 * the "GarnodorSettings" asset from Resources or else builds an in-memory one, then picks the
 * platform config for the running player.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Garnodor {
	public class GarnodorSettings : ScriptableObject {
		public int ApplicationID;

		public int buildNumber;

		public bool packageAutoUpdate;

		public bool ManualPurchaseManagerInit;

		public List<ProductData> Products;

		public Sprite GameLogo;

		public float GDPRBannerPosY;

		public float GDPRBannerAnchorY;

		public float PushInterval;

		public LogLevel LogLevel;

		public List<ABTestElement> ABTestElements;

		public List<ExperimentElement> ExperimentElements;

		public bool initNotification;

		public string NotificationTitle;

		public string NotificationMessage;

		/// <summary>
		/// Not serialized; Init sets it each time ins loads the settings.
		/// </summary>
		[NonSerialized]
		public PlatformConfig platform;

		public PlatformConfig platform_Android;

		public PlatformConfig platform_IOS;

		private static GarnodorSettings m_ins;

		private void Reset() {
			Products = new List<ProductData>();
			ABTestElements = new List<ABTestElement>();
			ExperimentElements = new List<ExperimentElement>();
			platform_Android = new PlatformConfig();
			platform_IOS = new PlatformConfig();
		}

		public static GarnodorSettings ins
		{
			get
			{
				if (m_ins == null) {
					m_ins = Resources.Load<GarnodorSettings>(nameof(GarnodorSettings));
					if (m_ins == null) {
						m_ins = CreateInstance<GarnodorSettings>();
						// Only this fallback gets Reset, so its lists are non-null.
						m_ins.Reset();
					}

					m_ins.Init();
				}

				return m_ins;
			}
		}

		/// <summary>
		/// An iOS player gets platform_IOS; every other platform, the editor included, falls back
		/// to platform_Android.
		/// </summary>
		private void Init() {
			platform = Application.platform == RuntimePlatform.IPhonePlayer ? platform_IOS : platform_Android;
		}
	}
}
