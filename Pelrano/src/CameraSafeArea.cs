/*
 * Fits a camera's viewport to the screen's safe area each time AppUtil raises CallSafeAreaChange.
 * TryRegister adds or removes that subscription.
 */
using System.Runtime.CompilerServices;
using Garnodor.Core.Runtime;
using UnityEngine;
using UnityEngine.Events;

namespace Pelrano
{
    [ExecuteInEditMode]
    public class CameraSafeArea : BaseM
    {
        [SerializeField] private Camera cam;
        [SerializeField] private Rect scale;

        protected override bool TryRegister(bool register)
        {
            if (register)
            {
                AppUtil.CallSafeAreaChange += ApplySafeNow;
            }
            else
            {
                AppUtil.CallSafeAreaChange -= ApplySafeNow;
            }
            return register;
        }

        void ApplySafeNow()
        {
            // Dividing by the screen size gives a 0–1 viewport rect. A 1080×1920 screen with a
            // safe area from y = 0 and 1800 high gives (0, 0, 1, 0.9375), which FitScale then
            // adjusts by scale.
            cam.rect = new Rect(Screen.safeArea.position / new Vector2(Screen.width, Screen.height),
                Screen.safeArea.size / new Vector2(Screen.width, Screen.height))
                .FitScale(scale);
        }

        void OnValidate()
        {
            Scene.Play(() => ApplySafeNow());
        }
    }
}
