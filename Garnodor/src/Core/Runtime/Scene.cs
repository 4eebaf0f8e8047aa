using System;
using UnityEngine;

namespace Garnodor.Core.Runtime
{
    public static class Scene
    {
        /// <summary>
        /// Whether the game is playing, not edited.
        /// </summary>
        public static bool Play()
        {
            return Application.isPlaying;
        }

        public static void Play(Action action)
        {
            if (Play())
            {
                action();
            }
        }
    }
}
