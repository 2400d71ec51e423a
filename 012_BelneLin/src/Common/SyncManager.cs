/*
 * Runs actions on a shared SynchronizationContext when one is set, and otherwise inline on the
 * calling thread. ExecuteSync blocks through Send and either logs or rethrows failures.
 * ExecuteAsync queues through Post and discards every exception. WaitCondition polls a predicate
 * until it holds or a timeout passes.
 */
using BelneLin.Common.Delegates;
using System;
using System.Diagnostics;
using System.Threading;

namespace BelneLin.Common
{
	public static class SyncManager
	{
		private static SynchronizationContext m_syncContext;

		public static SynchronizationContext SyncContext
		{
			get
			{
				return m_syncContext;
			}
			set
			{
				m_syncContext = value;
			}
		}

		public static void ExecuteSync(Action method, bool forwardException = false)
		{
			try
			{
				if (m_syncContext != null)
				{
					// Exceptions from the action itself and from Send both reach the catch below.
					m_syncContext.Send(s => method(), null);
				}
				else
				{
					method();
				}
			}
			catch (Exception ex)
			{
				if (forwardException)
				{
					throw;
				}

				GALVETIX.Logger.Settings.Logger.WriteLog(ex);
			}
		}

		public static void ExecuteAsync(Action method)
		{
			try
			{
				if (m_syncContext != null)
				{
					// processMethod swallows the action's own exceptions, and the outer catch
					// swallows any failure from Post itself.
					m_syncContext.Post(s => processMethod(method), null);
				}
				else
				{
					processMethod(method);
				}
			}
			catch
			{
			}
		}

		public static bool WaitCondition(TimeSpan timeout, Function<bool> condition)
		{
			if (condition())
			{
				return true;
			}

			var sw = new Stopwatch();
			sw.Start();

			do
			{
				// A zero timeout still runs this body once, so the condition is checked twice
				// before false is returned.
				ThreadManager.Sleep(2);

				if (condition())
				{
					return true;
				}
			}
			while (sw.Elapsed < timeout);

			return false;
		}

		private static void processMethod(Action method)
		{
			try
			{
				method();
			}
			catch
			{
			}
		}
	}
}
