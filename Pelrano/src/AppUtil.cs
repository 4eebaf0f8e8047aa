using System;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Garnodor.Core.Runtime;
using UnityEngine;
using UnityEngine.Events;

namespace Pelrano
{
    public static partial class AppUtil
    {
        public static UnityAction<float> CallUpdate = _ => { };
        public static UnityAction<float> CallEditorUpdate = _ => { };
        public static UnityAction CallSafeAreaChange = () => { };
        static Rect lastSafeArea = new Rect(0, 0, 0, 0);

        #region init

        [RuntimeInitializeOnLoadMethod(RuntimeInitializeLoadType.SubsystemRegistration)]
        static void Register()
        {
            InitAfterAssembliesLoaded(Scene.Play());
        }

        async static Task InitAfterAssembliesLoaded(bool isPlay)
        {
            if (isPlay)
                TickUpdate();
            else
                TickEditor();
            CheckSafeArea();
        }

        #endregion

        #region function

        async static Task TickUpdate()
        {
            while (Application.isPlaying)
            {
                await Task.Yield();
                CallUpdate?.Invoke(Time.deltaTime);
            }
        }

        async static Task TickEditor()
        {
            var lastUpdate = Time.realtimeSinceStartup;
            while (!Application.isPlaying)
            {
                await Task.Yield();
                var curTime = Time.realtimeSinceStartup;
                CallEditorUpdate?.Invoke(curTime - lastUpdate);
                lastUpdate = curTime;
            }
        }

        async static Task CheckSafeArea()
        {
            while (true)
            {
                await Task.Yield();
                if (lastSafeArea == Screen.safeArea) continue;
                CallSafeAreaChange?.Invoke();
                lastSafeArea = Screen.safeArea;
            }
        }

        #endregion

        public static bool HasFocus {
            get =>
#if UNITY_EDITOR
                HasFocusInEditor;
#else
                true;
#endif
        }
    }
}
