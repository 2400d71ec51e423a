using System;

namespace BelneLin.Status
{
	/// <summary>
	/// Режимы работы
	/// </summary>
	public enum StationMode
	{
		/// <summary>
		/// Single site
		/// </summary>
		Single = 0,
		/// <summary>
		/// Capacity Plus mode
		/// </summary>
		CapacityPlus = 1,
        /// <summary>
        /// IP Site
        /// </summary>
        IPSite = 2,
		/// <summary>
		/// Режим совместного канала связи
		/// </summary>
		CommonChannel = 3,
        /// <summary>
        /// Capacity Single mode
        /// </summary>
        CapacitySingle = 4,
		/// <summary>
		/// Режим подключения к системе типа TpS (IPSity)
		/// </summary>
		ConnectPlus = 5,
		/// <summary>
		/// Режим подключения к системе типа Capacity Plus
		/// </summary>
		LinkedCapacityPlus = 6
	}
}
