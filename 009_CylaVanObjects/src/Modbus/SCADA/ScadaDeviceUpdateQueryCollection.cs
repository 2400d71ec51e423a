/*
 * Holds the tags requested from SCADA devices, with lookup by SCADA Guid and register-range
 * figures over the loaded tags. The collection is filled from the database, either all tags or
 * only those of one PLC, or from an XML file. Both database loaders read tag rows from one command
 * and, per row, rerun a shared threshold command with the row's ID and type to fill that tag's
 * Thresholds before adding it. Every loader clears the collection first, and database loads
 * release BeginWrite and BeginMuchChanges in reverse order in finally. MinRegister, MaxRegister
 * and FindLength rescan the current items each time they are read.
 */
using System;
using System.Collections.ObjectModel;
using System.Data.Common;
using System.IO;
using System.Xml;
using CylaVan.Objects.Modbus;
using BelneLin;
using BelneLin.Common;
using BelneLin.Database;
using BelneLin.Helpers;

namespace CylaVan.Objects.Modbus.SCADA
{
	public class ScadaDeviceUpdateQueryCollection : ObjectCollectionBase<ScadaDeviceUpdateQuery>
	{
		// Methods
		public ScadaDeviceUpdateQueryCollection(int limit) : base(limit)
		{
		}
		/// <summary>
		/// Поиск тэга по коду ID
		/// </summary>
		/// <param name="guid"></param>
		/// <returns></returns>
		public ScadaDeviceUpdateQuery FindByGuid(Guid guid)
		{
			ScadaDeviceUpdateQuery result = null;
			using (LockManager.Lock(this))
			{
				foreach (ScadaDeviceUpdateQuery item in Items)
				{
					// Scans every item without breaking, so a duplicate Guid returns the last
					// match, and null is returned when none match.
					if (item.ScadaGuid == guid) result = item;
				}
			}
			return result;
		}

		/// <summary>
		/// Переопределим операцию загрузки коллекции, чтобы она правильно запрашивала коллекции в зависимости от типа базы данных
		/// </summary>
		/// <param name="cmd"></param>
		public new void Load(TrboCommand cmd, TrboCommand thres_cmd)
		{
			cmd.CommandText = "sp_GetScadaRequestedTags";
			thres_cmd.CommandText = "sp_GetScadaThresholdsForTag";
			thres_cmd.AddParameter("tag_id", null);
			thres_cmd.AddParameter("tag_type", null);

			BeginWrite();
			BeginMuchChanges();
			try
			{
				// Перегрузим все значения
				Clear();
				DbDataReader dbReader = cmd.ExecuteReader();
				while (dbReader.Read())
				{
					ScadaDeviceUpdateQuery t = new ScadaDeviceUpdateQuery(dbReader);
					t.Thresholds = new ObservableCollection<TagThreshold>();

					thres_cmd.SetParameter("tag_id", t.ID);
					thres_cmd.SetParameter("tag_type", t.tag_type);
					using (DbDataReader thresholdsReader = thres_cmd.ExecuteReader())
					{
						while (thresholdsReader.Read())
						{
							t.Thresholds.Add(new TagThreshold(thresholdsReader));
						}
					}
					base.Add(t);
				}
			}
			finally
			{
				EndMuchChanges();
				EndWrite();
				cmd.CloseReader();
			}
		}

		/// <summary>
		/// Переопределим операцию загрузки коллекции, чтобы она правильно запрашивала коллекции в зависимости от типа базы данных
		/// </summary>
		/// <param name="cmd"></param>
		public void LoadTagForPLC(TrboCommand cmd, TrboCommand thres_cmd, Guid PLC_guid)
		{
			cmd.CommandText = "sp_GetScadaRequestedTagsForPLC";
			// The PLC Guid is passed in its string form, not as a Guid value.
			cmd.AddParameter("plc_guid", PLC_guid.ToString());
			thres_cmd.CommandText = "sp_GetScadaThresholdsForTag";
			thres_cmd.AddParameter("tag_id", null);
			thres_cmd.AddParameter("tag_type", null);

			BeginWrite();
			BeginMuchChanges();
			try
			{
				// Перегрузим все значения
				Clear();
				DbDataReader dbReader = cmd.ExecuteReader();
				while (dbReader.Read())
				{
					ScadaDeviceUpdateQuery t = new ScadaDeviceUpdateQuery(dbReader);
					t.Thresholds = new ObservableCollection<TagThreshold>();

					thres_cmd.SetParameter("tag_id", t.ID);
					thres_cmd.SetParameter("tag_type", t.tag_type);
					using (DbDataReader thresholdsReader = thres_cmd.ExecuteReader())
					{
						while (thresholdsReader.Read())
						{
							t.Thresholds.Add(new TagThreshold(thresholdsReader));
						}
					}
					base.Add(t);
				}
			}
			finally
			{
				EndMuchChanges();
				EndWrite();
				cmd.CloseReader();
			}
		}

		public void LoadFromXML(String fileName)
		{
			BeginMuchChanges();
			try
			{
				Clear();
				if (File.Exists(fileName))
				{
					XmlDocument doc = new XmlDocument();
					doc.Load(fileName);
					XmlNode node = doc.SelectSingleNode("ScadaTags");
					if (node != null && node is XmlElement)
					{
						XmlNode root = node;
						// Only Tag children of the ScadaTags root are read, and the Guid is set
						// before DeserializeProperties fills the remaining properties.
						foreach (XmlNode item in root.SelectNodes("Tag"))
						{
							if (item is XmlElement)
							{
								ScadaDeviceUpdateQuery tag = new ScadaDeviceUpdateQuery();
								tag.ScadaGuid = Xml_Helper.GetValueGuid(item as XmlElement, "Guid").Value;
								tag.DeserializeProperties(item as XmlElement);

								this.Add(tag);
							}
						}
					}
				}
			}
			finally
			{
				EndMuchChanges();
			}
		}

		/// <summary>
		/// Минимальное значение индекса регистра среди всех тэгов
		/// </summary>
		public Int32 MinRegister
		{
			get
			{
				// Starts at Int32.MaxValue, so an empty collection reports Int32.MaxValue.
				Int32 result = Int32.MaxValue;
				foreach (ScadaDeviceUpdateQuery tag in this)
				{
					if (tag.RegisterIndex < result) result = tag.RegisterIndex;
				}
				return result;
			}
		}

		/// <summary>
		/// Максимальное значение индекса регистра среди всех тэгов
		/// </summary>
		public Int32 MaxRegister
		{
			get
			{
				// Starts at 0, so an empty collection, or one whose register indices are all
				// negative, reports 0.
				Int32 result = 0;
				foreach (ScadaDeviceUpdateQuery tag in this)
				{
					if (tag.RegisterIndex > result) result = tag.RegisterIndex;
				}
				return result;
			}
		}

		/// <summary>
		/// Максимальный размер прочитанных регистров
		/// </summary>
		public Int32 FindLength
		{
			get
			{
				// This is the span between the lowest and highest index, not a count: tags at
				// registers 100 and 104 give 4, and a single tag gives 0. An empty collection
				// gives 0 minus Int32.MaxValue, which is -2147483647.
				return MaxRegister - MinRegister;
			}
		}
	}
}
