// Stand-ins for three Unity packages that no registry serves here: Cinemachine (virtual camera and
// brain), NaughtyAttributes (the Button attribute) and Unity IAP (the ProductType enum only; no
// store is called). Not the packages.
using System;
using UnityEngine;

namespace Cinemachine
{
    public class CinemachineVirtualCamera : MonoBehaviour
    {
        public int Priority { get; set; }

        /// <summary>
        /// Camera choice is the package's; nothing here blends or renders.
        /// </summary>
        public void MoveToTopOfPrioritySubqueue()
        {
        }
    }

    [Serializable]
    public struct CinemachineBlendDefinition
    {
        public float m_Time;
    }

    public class CinemachineBrain : MonoBehaviour
    {
        public CinemachineBlendDefinition m_DefaultBlend;
    }
}

namespace NaughtyAttributes
{
    [AttributeUsage(AttributeTargets.Method)]
    public class ButtonAttribute : Attribute
    {
    }
}

namespace UnityEngine.Purchasing
{
    public enum ProductType
    {
        Consumable,
        NonConsumable,
        Subscription,
    }
}
