namespace GALVETIX.License.UsbKey
{
	public static class RalreNexStickKeeper
	{
		public const int DEFAULT_DEADLINE_INVALID_KEY_MINUTES = 2;

		#region Fields for operations
		private static bool m_isInited = false;
		private static RalreNexStick m_ralrenexStick;
		#endregion
		/// <summary>
		/// Initializing library for controling Key. Empty list is allowed.
		/// DeadlineInvalidKeyMinutes = 2.
		/// </summary>
		/// <param name="serials">List of possible 24-chars string serieals. Ex "0123456789ABCDEF01234567". Empty list is OK.</param>
		public static void Init(System.Collections.Generic.IEnumerable<string> serials)
		{
			// Any earlier stick is disposed first, so repeated Init calls never leave two timers
			// running.
			Dispose();
			int serialsCount = 0;
			// serials is enumerated here and again in the RalreNexStick constructor.
			if (serials != null)
				foreach (string it in serials)
					serialsCount++;
			// With no serials, no stick is created. IsInited still becomes true, but UsbKeyIsValid
			// stays false.
			if (serialsCount > 0)
			{
				m_ralrenexStick = new RalreNexStick(serials, DEFAULT_DEADLINE_INVALID_KEY_MINUTES);
				m_ralrenexStick.Start();
			}
			m_isInited = true;
		}
		/// <summary>
		/// Releases resources
		/// </summary>
		public static void Dispose()
		{
			m_isInited = false;
			if (m_ralrenexStick != null)
			{
				m_ralrenexStick.Dispose();
				m_ralrenexStick = null;
			}
		}
		/// <summary>
		/// Key may be lost in some cases. Depents on DeadlineInvalidKeyMinutes.
		/// But his optimal way give less CPU and USB load.
		/// </summary>
		public static bool UsbKeyIsValid
		{
			get
			{
				// False until the stick has had a successful check within the deadline.
				return m_isInited && m_ralrenexStick != null && m_ralrenexStick.KeyIsOk;
			}
		}
		/// <summary>
		/// Does initialization!
		/// </summary>
		public static bool IsInited
		{
			get
			{
				return m_isInited;
			}
		}

		/// <summary>
		/// Desinit &amp; finalize RalreNexStick. 
		/// </summary>
		public static void ReleaseUsb()
		{
			Dispose();
			m_ralrenexStick = null;
			m_isInited = true;
		}
	}
}
