/*
 * Holds two shared string constants: "Client" and "NotSet".
 */
using UnityEngine;
using Garnodor.Core;


namespace Garnodor
{
    public static class ViewCore
    {
        public const string ConstClient = "Client";
        public const string ConstNotSet = "NotSet";
    }
}
