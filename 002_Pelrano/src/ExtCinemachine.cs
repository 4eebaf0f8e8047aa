using System.Threading.Tasks;
using Cinemachine;
using Pelrano;
using UnityEngine;

namespace Pelrano
{
	public static class ExtCinemachine
	{
		/// <summary>
		/// Temporarily sets the brain's default blend to blendTime and restores the previous value
		/// once that time has passed.
		/// </summary>
		public static async Task MoveToTopOfPrioritySubqueue(
			this CinemachineVirtualCamera virtualCamera,
			float blendTime,
			bool unscaled = false)
		{
			int prevPriority = virtualCamera.Priority;
			virtualCamera.Priority = 0;
			virtualCamera.MoveToTopOfPrioritySubqueue();

			CinemachineBrain brain = Camera.main.ExtGetComponent<CinemachineBrain>();
			float prevTime = brain.m_DefaultBlend.m_Time;
			brain.m_DefaultBlend.m_Time = blendTime;

			virtualCamera.Priority = prevPriority;
			// For example, 0.75 s becomes 750 ms. Any fraction of a millisecond is dropped.
			int delay = (int)(blendTime * 1000);
			await Task.Delay(delay);

			brain.m_DefaultBlend.m_Time = prevTime;
		}
	}
}
