/*
 * A tag seen by a radio but not registered. Only its IDs and detection data are known; every
 * contact field is blanked to an empty string and there is no supervisor.
 */
using System;
using System.Data.Common;

using BelneLin.Extensions;

namespace CylaVan.Objects.Tags
{
    public class UnregisteredTag : Tag
    {
        #region Constructor

        public UnregisteredTag(int tagId)
        {
            TagId = tagId;

            Initialize();
        }

        public UnregisteredTag(DbDataReader reader)
        {
            // Reads only id, tagId and the three detection columns. Initialize runs afterwards and
            // does not touch the detection fields.
            ID = (int)reader["id"];
            TagId = (int)reader["tagId"];

            DetectedBy = reader.GetNullableInt32("detectedBy");
            DetectionTime = reader.GetNullableDateTime("detectionTime");
            DetectedRadio = reader.GetString("detectedRadio");

            Initialize();
        }

        private void Initialize()
        {
            DisplayName = String.Empty;
            Address = String.Empty;
            Phone = String.Empty;
            Email = String.Empty;
            EmergencyEmail = String.Empty;
            EmergencyPhone = String.Empty;
            SupervisorId = null;
        }

        #endregion
    }
}
