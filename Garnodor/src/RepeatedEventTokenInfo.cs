/*
 * Pairs an Adjust token with a Firebase token for one event.
 */
using System;
using UnityEngine;

namespace Garnodor
{
    [Serializable]
    public class RepeatedEventTokenInfo
    {
        [SerializeField] public string adjustToken;
        [SerializeField] public string firebaseToken;
    }
}
