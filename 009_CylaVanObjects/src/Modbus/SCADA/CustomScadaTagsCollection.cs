/*
 * Holds the custom SCADA tags, loaded either from the database or from an XML file, and looks tags
 * up by their SCADA Guid. Load runs one command for the tag list. For each tag row it reruns a
 * second command with that tag's ID and type to attach its thresholds, inside BeginWrite and
 * BeginMuchChanges brackets that the finally block closes in reverse order. LoadFromXml builds
 * tags from CustomTag elements under a ScadaTags root. Both loaders clear the collection first, so
 * a missing file leaves it empty and an exception mid-read leaves only the tags added so far.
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
	public class CustomScadaTagsCollection : ObjectCollectionBase<CustomScadaTagBase>
	{
		// Methods
		public CustomScadaTagsCollection(int limit) : base(limit)
		{
		}

		/// <summary>
		/// Поиск тэга по коду ID
		/// </summary>
		/// <param name="guid"></param>
		/// <returns></returns>
		public CustomScadaTagBase FindByGuid(Guid guid)
		{
			CustomScadaTagBase result = null;
			using (LockManager.Lock(this))
			{
				foreach (CustomScadaTagBase item in Items)
				{
					// Matching does not stop at the first hit, so with duplicate Guids the last
					// matching item wins, and null is returned when nothing matches.
					if (item.ScadaGuid == guid) result = item;
				}
			}
			return result;
		}

		/// <summary>
		/// Переопределим операцию загрузки коллекции, чтобы она правильно запрашивала коллекции в зависимости от типа базы данных
		/// </summary>
		/// <param name="cmd"></param>
		/// <param name="thres_cmd"></param>
		public new void Load(TrboCommand cmd, TrboCommand thres_cmd)
		{
			cmd.CommandText = "sp_GetScadaCustomTags";
			thres_cmd.CommandText = "sp_GetScadaThresholdsForTag";
			// The threshold parameters are created once with null, and only their values are reset
			// per tag, so one command object serves every row.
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
					CustomScadaTagBase t = new CustomScadaTagBase(dbReader);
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

		public void LoadFromXml(String fileName)
		{
			BeginMuchChanges();
			try
			{
				Clear();
				if (File.Exists(fileName))
				{
					XmlDocument doc = new XmlDocument(); 
					doc.Load(fileName);
					XmlNode root = doc.SelectSingleNode("ScadaTags");
					if (root != null && root is XmlElement)
					{
						foreach (XmlNode node in root.SelectNodes("CustomTag"))
						{
							if (node is XmlElement)
							{
								CustomScadaTagBase tag = new CustomScadaTagBase();
								tag.ScadaGuid = Xml_Helper.GetValueGuid(node as XmlElement, "Guid").Value;
								tag.DeserializeProperties(node as XmlElement);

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
	}
}
