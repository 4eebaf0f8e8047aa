/*
 * Hooks into Unity before any scene loads to listen for scene loads and the app's pause and focus
 * events; each focus change reapplies a culture with comma decimals and dot group separators to
 * the current thread and to later threads.
 */
using System;
using System.Globalization;
using System.Threading;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.SceneManagement;
using Garnodor.Core;

namespace Garnodor.Core.Runtime
{
    public static class Helper
    {
        static float timeFixCultureInfo = 0f;
        public static CultureInfo customCulture;

        /// <summary>
        /// When on, a buffering subscriber of an ActionSorted is called at once even before a
        /// value is buffered.
        /// </summary>
        public static bool IsBufferEventMode = false;

        [RuntimeInitializeOnLoadMethod(RuntimeInitializeLoadType.SubsystemRegistration)]
        static void Register()
        {
            SceneManager.sceneLoaded += (scene, loadMode) =>
            {
                InitBeforeSceneLoad(LoadSceneMode.Single);
            };

            GuruApp.OnApplication_Pause.Register(true, OnApplication_Pause);

            GuruApp.OnApplication_Focus.Register(true, OnApplication_Focus);
        }

        static async Task InitBeforeSceneLoad(object value)
        {
            await Task.Yield();
        }

        static async Task OnApplication_Pause(bool value)
        {
            await Task.Yield();
        }

        static async Task OnApplication_Focus(bool value)
        {
            await Task.Yield();

            // Runs on gaining and on losing focus, since the flag is ignored.
            FixCultureInfo();
        }

        public static void FixCultureInfo()
        {
            Debug.Log($">>> FixCultureInfo");

            // CreateSpecificCulture returns a new writable culture, so its number format can be
            // changed; with three-digit grouping, 1234.5 formatted as N1 becomes 1.234,5.
            CultureInfo ci = CultureInfo.CreateSpecificCulture(CultureInfo.InstalledUICulture.Name);
            ci.NumberFormat.NumberDecimalSeparator = ",";
            ci.NumberFormat.CurrencyDecimalSeparator = ",";
            ci.NumberFormat.NumberGroupSeparator = ".";
            ci.NumberFormat.CurrencyGroupSeparator = ".";
            Thread.CurrentThread.CurrentCulture = ci;
            CultureInfo.DefaultThreadCurrentCulture = ci;

            // customCulture stays null until the first call.
            customCulture = ci;
        }
    }
}
