/*
 * Runs caller-supplied work and hands any exception it throws to ErrorHandler.Handle instead of
 * rethrowing it. ExecuteAsync wraps an Action with CreateTaskAction so that Execute runs inside
 * Task.Run, then starts it through ExecuteTask.
 */
using System;
using System.Threading.Tasks;
using Domain.BL.Error;

namespace Domain
{
	public static class ActionExecutor
	{
		/// <summary>
		/// async void, so callers cannot await it or catch its failures. This catch is the only
		/// place its exceptions are handled.
		/// </summary>
		public async static void ExecuteTask(Func<Task> action)
		{
			try
			{
				await action();
			}
			catch (Exception e)
			{
				ErrorHandler.Handle(e);
			}
		}

		public async static Task ExecuteTaskAsync(Func<Task> action)
		{
			try
			{
				await action();
			}
			catch (Exception e)
			{
				ErrorHandler.Handle(e);
			}
		}

		/// <summary>
		/// 同期的に実行される処理を非同期に実行するヘルパ
		/// </summary>
		/// <param name="action">Action.</param>
		public static void ExecuteAsync(Action action)
		{
			ExecuteTask(CreateTaskAction(action));
		}

		public static Func<Task> CreateTaskAction(Action action)
		{
			return () => Task.Run(() => Execute(action));
		}

		public static void Execute(Action action)
		{
			try
			{
				action();
			}
			catch (Exception e)
			{
				ErrorHandler.Handle(e);
			}
		}
	}
}
