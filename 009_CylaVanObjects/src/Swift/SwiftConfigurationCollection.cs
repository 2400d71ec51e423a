/*
 * Replaces the collection's contents with one SwiftConfiguration for each row returned by the
 * sp_GetSwiftConfigurations procedure.
 */
using System.Data.Common;

using BelneLin.Database;

namespace CylaVan.Objects.Swift
{
    public class SwiftConfigurationCollection : ObjectCollectionBase<SwiftConfiguration>
    {
        public void LoadConfigurations(TrboCommand cmd)
        {
            BeginMuchChanges();
            try
            {
                Clear();

                // The clear runs under the outer BeginMuchChanges only, while the load runs inside
                // BeginWrite plus a second, nested BeginMuchChanges. Each Begin has its End in a
                // finally block, so a failing query or a bad row still unwinds all three.
                BeginWrite();
                BeginMuchChanges();
				try
                {
                    cmd.CommandText = "sp_GetSwiftConfigurations";

                    var reader = cmd.ExecuteReader();
                    try
                    {
                        while (reader.Read())
                        {
                            Add(new SwiftConfiguration(reader));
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
                    EndWrite();
                }
            }
            finally
            {
                EndMuchChanges();
            }
        }
    }
}
