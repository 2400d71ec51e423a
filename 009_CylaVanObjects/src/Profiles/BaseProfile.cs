/*
 * Abstract base for the email and SMS profiles: it writes a profile to a binary stream behind a
 * leading type byte and maps it to and from database rows, while subclasses supply the profile
 * type and the XML form of their own data. The leading byte lets ProfileFactory pick the concrete
 * class before the object reads itself.
 */
using System.Text;
using GALVETIX.Lock;
using BelneLin.Common;
using BelneLin.Database;
using System.IO;
using System.Data.Common;
using BelneLin.Logger;

namespace CylaVan.Objects.Profiles
{
	public abstract class BaseProfile : ObjectBase
	{
        #region Public methods 

        public abstract ProfileType ProfileType { get; }

        #endregion
        #region Serialize

        protected abstract string serializeXml();
		protected abstract void deserializeXml(string xml);

		#endregion

        #region BaseProfile override methods

        public override ObjectType ObjectType { get { return ObjectType.Profile; } }

        public override void Serialize(BinaryWriter writer)
        {
            // The type byte comes first so a reader can dispatch on it; Deserialize skips the same
            // byte, so both methods must change together.
            writer.Write((byte)ProfileType);
            base.Serialize(writer);
        }

		public override void Deserialize(BinaryReader reader)
        {
            reader.ReadByte();
            base.Deserialize(reader);
        }

        public void Serialize(TrboCommand cmd)
        {
            using (LockManager.Lock(this))
            {
                cmd.RemoveParameters();
                cmd.AddParameter("id", ID);
                cmd.AddParameter("name", Name);
                cmd.AddParameter("description", Description);
                cmd.AddParameter("is_default", false);
                cmd.AddParameter("profileType", (byte)ProfileType);
                cmd.AddParameter("data", serializeXml());
            }
        }
        public void Deserialize(DbDataReader reader)
		{
			using (LockManager.Lock(this))
			{
				this.ID = reader.GetInt32(reader.GetOrdinal("id"));
				this.Name = reader.GetString(reader.GetOrdinal("name"));
				this.Description = reader.GetString(reader.GetOrdinal("description"));
				// The data column holds the subclass's XML as written by serializeXml above, and
				// is handed back to the subclass to rebuild its payload.
				var data = reader.GetString(reader.GetOrdinal("data"));
				deserializeXml(data);
			}
		}

        #endregion
    }
}
