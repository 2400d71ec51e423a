namespace BelneLin.CrossPatch
{
	/// <summary>
	/// Указывает режим кросс-соединения
	/// </summary>
	public enum CrossPatchMode : byte
	{
		/// <summary>
		/// Многие-ко-многим
		/// </summary>
		ManyToMany = 0x00,
		/// <summary>
		/// Одна коммутируема со всеми
		/// </summary>
		OneToMany,
		/// <summary>
		/// Все коммутируемы с одной
		/// </summary>
		ManyToOne,
		/// <summary>
		/// Индивидуальные вызовы
		/// </summary>
		PrivateCalls
    }

	/// <summary>
	/// Режим работы группового коннекта
	/// </summary>
	public enum GroupPatchModes : byte
	{
		/// <summary>
		/// Всегда разрешён по зоне/каналу
		/// </summary>
		Always = 0,
		/// <summary>
		/// По помехе
		/// </summary>
		ByRadio
	}
}
