using System.Threading.Tasks;
using Cinemachine;
using Pelrano;
using UnityEngine;

namespace Pelrano
{
	public static class ExtCinemachine
	{
		private static int s_blending;
		private static float s_prevTime;

		/// <summary>
		/// Temporarily sets the brain's default blend to blendTime and restores the value from before
		/// the first of any overlapping calls once the last of them has passed.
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
			if (s_blending++ == 0) s_prevTime = brain.m_DefaultBlend.m_Time;
			brain.m_DefaultBlend.m_Time = blendTime;

			virtualCamera.Priority = prevPriority;
			// For example, 0.75 s becomes 750 ms. Any fraction of a millisecond is dropped.
			int delay = (int)(blendTime * 1000);
			await Task.Delay(delay);

			if (--s_blending == 0) brain.m_DefaultBlend.m_Time = s_prevTime;
		}
	}
}
