/*
 * Turns Unity's startup phases and application messages into static callback channels: each
 * load-phase method invokes its channel with null, and after the scene loads a persistent
 * GameObject with this component forwards Start, pause and focus the same way. SetPause zeroes
 * time and sound and later puts them back.
 */
using UnityEngine;

namespace Garnodor {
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

		[RuntimeInitializeOnLoadMethod(RuntimeInitializeLoadType.AfterAssembliesLoaded)]
		private static void AfterAssembliesLoaded() {
			InitAfterAssembliesLoaded.Invoke(null);
		}

		[RuntimeInitializeOnLoadMethod(RuntimeInitializeLoadType.BeforeSplashScreen)]
		private static void BeforeSplashScreen() {
			InitBeforeSplashScreen.Invoke(null);
		}

		[RuntimeInitializeOnLoadMethod(RuntimeInitializeLoadType.BeforeSceneLoad)]
		private static void BeforeSceneLoad() {
			InitBeforeSceneLoad.Invoke(null);
		}

		[RuntimeInitializeOnLoadMethod(RuntimeInitializeLoadType.AfterSceneLoad)]
		private static void AfterSceneLoad() {
			InitInstance();
			InitAfterSceneLoad.Invoke(null);
		}

		/// <summary>
		/// Without an argument the attribute uses AfterSceneLoad, so this runs in the same phase as
		/// AfterSceneLoad, and Unity fixes no order between the two.
		/// </summary>
		[RuntimeInitializeOnLoadMethod]
		private static void BeforeStart() {
			InitBeforeStart.Invoke(null);
		}

		private static void InitInstance() {
			var gameObject = new GameObject(nameof(GuruApp));
			// Keeps the object alive across scene loads so Start, pause and focus keep being
			// forwarded.
			DontDestroyOnLoad(gameObject);
			gameObject.AddComponent<GuruApp>();
		}

		private void Awake() {
			ins = this;
		}

		private void Start() {
			InitOnStart.Invoke(null);
		}

		private void OnApplicationPause(bool status) {
			OnApplication_Pause.Invoke(status);
		}

		private void OnApplicationFocus(bool status) {
			OnApplication_Focus.Invoke(status);
		}

		public static void SetPause(bool state) {
			// Saves the current values before zeroing them; two true calls in a row save the
			// zeros, so the next false restores 0, as does a false before any true.
			if (state) {
				oldTimeScale = Time.timeScale;
				oldVolume = AudioListener.volume;
				Time.timeScale = 0;
				AudioListener.volume = 0;
			}
			else {
				Time.timeScale = oldTimeScale;
				AudioListener.volume = oldVolume;
			}
		}

		public static RuntimePlatform platformTarget
		{
			get
			{
				return Application.platform;
			}
		}

		/// <summary>
		/// The static constructor runs before any static member is used, so every channel exists
		/// before the first load-phase method invokes it.
		/// </summary>
		static GuruApp() {
			InitAfterAssembliesLoaded = new ActionSortedSingle<object>();
			InitBeforeSplashScreen = new ActionSortedSingle<object>();
			InitBeforeSceneLoad = new ActionSortedSingle<object>();
			InitAfterSceneLoad = new ActionSortedSingle<object>();
			InitBeforeStart = new ActionSortedSingle<object>();
			AppEvent = new ActionSortedMulti<object>();
			InitOnStart = new ActionSortedSingle<object>();
			OnApplication_Pause = new ActionSortedSingle<bool>();
			OnApplication_Focus = new ActionSortedSingle<bool>();
		}
	}
}
