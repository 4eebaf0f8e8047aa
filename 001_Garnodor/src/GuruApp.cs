using UnityEngine;

namespace Garnodor {
	/// <summary>
	/// Ordered startup and lifecycle hooks. These static readonly fields can only be assigned in
	/// the static constructor.
	/// </summary>
	public class GuruApp : MonoBehaviour {
		public static readonly ActionSortedSingle<object> InitAfterAssembliesLoaded;

		public static readonly ActionSortedSingle<object> InitBeforeSplashScreen;

		public static readonly ActionSortedSingle<object> InitBeforeSceneLoad;

		public static readonly ActionSortedSingle<object> InitAfterSceneLoad;

		public static readonly ActionSortedSingle<object> InitBeforeStart;

		public static readonly ActionSortedMulti<object> AppEvent;

		private static GuruApp ins;

		public static readonly ActionSortedSingle<object> InitOnStart;

		public static readonly ActionSortedSingle<bool> OnApplication_Pause;

		public static readonly ActionSortedSingle<bool> OnApplication_Focus;

		private static float oldTimeScale;

		private static float oldVolume;

		/// <summary>
		/// Unity runs the load types in this order: AfterAssembliesLoaded, BeforeSplashScreen,
		/// BeforeSceneLoad, then AfterSceneLoad.
		/// </summary>
		[RuntimeInitializeOnLoadMethod(RuntimeInitializeLoadType.AfterAssembliesLoaded)]
		private static void AfterAssembliesLoaded() {
		}

		[RuntimeInitializeOnLoadMethod(RuntimeInitializeLoadType.BeforeSplashScreen)]
		private static void BeforeSplashScreen() {
		}

		[RuntimeInitializeOnLoadMethod(RuntimeInitializeLoadType.BeforeSceneLoad)]
		private static void BeforeSceneLoad() {
		}

		[RuntimeInitializeOnLoadMethod(RuntimeInitializeLoadType.AfterSceneLoad)]
		private static void AfterSceneLoad() {
		}

		/// <summary>
		/// With no argument this attribute defaults to AfterSceneLoad, so it shares its phase with
		/// AfterSceneLoad above.
		/// </summary>
		[RuntimeInitializeOnLoadMethod]
		private static void BeforeStart() {
		}

		private static void InitInstance() {
		}

		private void Awake() {
		}

		private void Start() {
		}

		/// <summary>
		/// Unity passes true when the app is pausing and false when it resumes.
		/// </summary>
		private void OnApplicationPause(bool status) {
		}

		private void OnApplicationFocus(bool status) {
		}

		public static void SetPause(bool state) {
		}

		public static RuntimePlatform platformTarget
		{
			get
			{
				return default(RuntimePlatform);
			}
		}

		static GuruApp() {
		}
	}
}
