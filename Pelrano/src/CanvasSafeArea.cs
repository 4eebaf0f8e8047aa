/*
 * Moves a RectTransform's offsets to follow the top safe-area inset each time AppUtil raises
 * CallSafeAreaChange. TryRegister adds or removes that subscription.
 */
using System.Runtime.CompilerServices;
using Garnodor.Core.Runtime;
using UnityEngine;
using UnityEngine.Events;

namespace Pelrano
{
    [ExecuteInEditMode]
    public class CanvasSafeArea : BaseM
    {
        [SerializeField] private Canvas canvas;
        [SerializeField] private RectTransform safeAreaTransform;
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
            // Screen height divided by 3000, so a 1920-pixel-tall screen gives 0.64.
            var ratio = (float) Screen.height / (1920 + 1080);
            safeAreaTransform.sizeDelta = new Vector2(0, 0);
            var safeArea = Screen.safeArea;
            // The top inset in pixels, height minus the safe area's top edge, scaled to canvas
            // units.
            var safeAreaSizeDeltaTop = (Screen.height - (safeArea.position.y + safeArea.size.y))
                .x(e => e / ratio);

            // Trace: for a rect width w and a 120-pixel top inset, the scaled inset is 120 / 0.64
            // = 187.5. Then (w/2, 187.5)·2 + (2, −2) sets offsetMax to (w + 2, 373).
            safeAreaTransform.offsetMax =
                new Vector2(safeAreaTransform.rect.size.x * .5f, safeAreaSizeDeltaTop) * 2 + new Vector2(1, -1) * 2;
        }

        void OnValidate()
        {
            Scene.Play(() => ApplySafeNow());
        }
    }
}
