/*
 * Defines the HotSOS e-mail policy: an address, a map from integer job-status ids to message text,
 * a legacy map keyed by JobStatus, and a JobTextSource. All of it is serialized under LockManager
 * after the base data, with its own version byte, currently 3. CreatePolicyInfo pairs the policy
 * with a PolicyInfoHotSos carrying the same ID.
 */
using CylaVan.Objects.JobTickets;
using GALVETIX.Lock;
using System;
using System.Collections.Generic;
using System.IO;

namespace CylaVan.Objects.Policies.Hotsos
{
  public class PolicyDescriptorHotSos : PolicyDescriptorBase
  {
    private const byte C_VERSION = 3;
    private String m_hotSosEmail = String.Empty;
    /// <summary>
    /// Legacy messages keyed by JobStatus, still written in version 3 streams; getOldHotsosMessage
    /// returns an empty string for a status with no entry.
    /// </summary>
    private readonly Dictionary<JobStatus, String> m_oldJobStatuses = new Dictionary<JobStatus, String>( 4 );
    private Dictionary<int, String> m_jobStatuses = new Dictionary<int, String>( 4 );

    public PolicyDescriptorHotSos()
    {
      Name = "HotSOS";
    }

    public PolicyDescriptorHotSos( BinaryReader reader ) : base( reader )
    {
    }

    public override void Serialize( BinaryWriter writer )
    {
      using ( LockManager.LockItem @lock = LockManager.Lock( this ) )
      {
        base.Serialize( writer );
        writer.Write( C_VERSION );
        writer.Write( m_hotSosEmail );
        writer.Write( m_jobStatuses.Count );
        foreach ( KeyValuePair<int, string> pair in m_jobStatuses )
        {
          writer.Write( pair.Key );
          writer.Write( pair.Value );
        }
        writer.Write( m_oldJobStatuses.Count );
        foreach ( KeyValuePair<JobStatus, string> pair in m_oldJobStatuses )
        {
          writer.Write( (byte) pair.Key );
          writer.Write( pair.Value );
        }
        // Source is written last as a byte, and Deserialize only reads it when the stored version
        // is above 2.
        writer.Write( (byte) Source );
      }
    }

    /// <summary>
    /// Version 1 streams hold four fixed strings, in the order Assigned, HomeOnSite,
    /// GettingDirections, AwayFromHome, and leave JobStatuses as it was. Later versions read the
    /// integer map (cleared first), then the legacy map, then the Source byte from version 3;
    /// version 2 keeps the existing Source.
    /// </summary>
    public override void Deserialize( BinaryReader reader )
    {
      using ( LockManager.LockItem @lock = LockManager.Lock( this ) )
      {
        base.Deserialize( reader );
        byte version = reader.ReadByte();
        m_hotSosEmail = reader.ReadString();
        if ( version == 1 )
        {
          m_oldJobStatuses[ JobStatus.Assigned ] = reader.ReadString();
          m_oldJobStatuses[ JobStatus.HomeOnSite ] = reader.ReadString();
          m_oldJobStatuses[ JobStatus.GettingDirections ] = reader.ReadString();
          m_oldJobStatuses[ JobStatus.AwayFromHome ] = reader.ReadString();
        }
        else
        {
          int length = reader.ReadInt32();
          m_jobStatuses.Clear();
          for ( int i = 0; i < length; ++i )
          {
            int key = reader.ReadInt32();
            String value = reader.ReadString();
            m_jobStatuses[ key ] = value;
          }
          length = reader.ReadInt32();
          // The legacy map is not cleared, so the entries read here overwrite matching statuses
          // and any others already present remain.
          for ( int i = 0; i < length; ++i )
          {
            JobStatus status = (JobStatus) reader.ReadByte();
            String value = reader.ReadString();
            m_oldJobStatuses[ status ] = value;
          }
          if ( version > 2 )
          {
            Source = (JobTextSource) reader.ReadByte();
          }
        }
      }
    }

    public override PolicyInfoBase CreatePolicyInfo()
    {
      return new PolicyInfoHotSos( ID );
    }

    public String HotSosEmail
    {
      get { return m_hotSosEmail; }
      set { m_hotSosEmail = value; }
    }

    public String getOldHotsosMessage( JobStatus status )
    {
      String message;
      return m_oldJobStatuses.TryGetValue( status, out message ) ? message : String.Empty;
    }

    public Dictionary<Int32, String> JobStatuses => m_jobStatuses;

    public JobTextSource Source { get; set; }

    public override PolicyTypes PolicyType => PolicyTypes.HotSosEmail;

    public override Boolean IsSystem => false;

    public override Boolean IsStatic => false;

    public override Boolean AlwaysStarted => false;
  }
}
