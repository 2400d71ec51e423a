/*
 * Event arguments carrying one exception, fixed at construction and exposed read-only to handlers.
 */
using System;

namespace BelneLin.Common
{
	public class ExceptionEventArgs : EventArgs
	{
		private readonly Exception m_exception;

		public ExceptionEventArgs(Exception exception)
		{
			m_exception = exception;
		}

		public Exception Exception
		{
			get
			{
				return m_exception;
			}
		}
	}
}
