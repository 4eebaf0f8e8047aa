/*
 * Runs actions on a new thread, optionally handing them to a queue that a loop started at load
 * drains between yields, so queued work runs in that loop instead of on the new thread.
 */
using System;
using System.Collections.Concurrent;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using UnityEngine;

namespace Garnodor
{
	public static class MnThread
	{
		private static readonly ConcurrentQueue<Action> actionQueue = new();

		[RuntimeInitializeOnLoadMethod(RuntimeInitializeLoadType.SubsystemRegistration)]
		static void Register()
		{
			// The task is not awaited; the loop keeps running on its own.
			InitAfterSceneLoad(null);
		}

		private static async Task InitAfterSceneLoad(object value)
		{
			await AsyncUpdate();
		}

		private static async Task AsyncUpdate()
		{
			while (true)
			{
				await Task.Yield();

				while (actionQueue.TryDequeue(out var action))
				{
					try
					{
						action();
					}
					catch (Exception e)
					{
						Debug.LogError($"에러(0)\n{e}");
					}
				}
			}
		}

		/// <summary>
		/// 백그라운드 스레드에서 실행합니다.
		/// </summary>
		public static void ExecuteInThread(Action call, bool useMainThread = true, int priority = (int)System.Threading.ThreadPriority.Normal)
		{
			Thread thd = new Thread(() =>
			{
				if (useMainThread)
				{
					// The new thread only enqueues and then ends.
					actionQueue.Enqueue(call);
				}
				else
				{
					try
					{
						call();
					}
					catch (Exception e)
					{
						Debug.LogError($"에러(1)\n{e}");
					}
				}
			});

			// The int is cast straight to ThreadPriority.
			thd.Priority = (System.Threading.ThreadPriority)priority;
			thd.Start();
		}
	}
}
