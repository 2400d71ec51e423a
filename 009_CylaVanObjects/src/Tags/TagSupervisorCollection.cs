/*
 * Replaces the collection's contents with one TagSupervisor for each row of sp_GetTagSupervisors,
 * passing the given ICrypter to each row's constructor. The reader and the change batch are both
 * closed in finally blocks.
 */
using System.Data.Common;

using BelneLin.Database;
using BelneLin.Common;

namespace CylaVan.Objects.Tags
{
	public class TagSupervisorCollection : ObjectCollectionBase<TagSupervisor>
	{
		public void LoadTags(TrboCommand cmd, ICrypter crypter)
		{
			BeginMuchChanges();
			try
            {
				Clear();

				cmd.CommandText = "sp_GetTagSupervisors";

				var reader = cmd.ExecuteReader();
				try
				{
					while (reader.Read())
					{
						Add(new TagSupervisor(reader, crypter));
					}
				}
				finally
				{
					cmd.CloseReader();
				}
			}
			finally
			{
				EndMuchChanges();
			}

		}
	}
}
