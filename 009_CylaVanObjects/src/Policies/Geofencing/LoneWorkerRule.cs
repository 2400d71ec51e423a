/*
 * Defines the lone-worker geofencing rule: an enabled flag, one selected lone-worker id and an
 * online-radios option. These are written and read as the lone-worker section of the base
 * serialization.
 */
using GALVETIX.Lock;
using System.IO;

namespace CylaVan.Objects.Policies.Geofencing
{
  public class LoneWorkerRule : GeofencingRuleBase
  {
    public LoneWorkerRule()
    {
    }

    public LoneWorkerRule( BinaryReader reader ) : base( reader )
    {
    }

    public override RuleType GeofencingType => RuleType.LoneWorker;

    #region Lone worker

    public bool LoneWorkersEnabled { get; set; } = false;

    public int SelectedLoneWorker { get; set; } = 0;

    public bool OnlyOnlineRadios { get; set; }

    /// <summary>
    /// Only the single selected id matches; with the default 0, only an id of 0 matches.
    /// </summary>
    public bool IsLoneWorkerProcessing( int loneWorkerId )
    {
      using ( LockManager.LockItem @lock = LockManager.Lock( this ) )
        return SelectedLoneWorker == loneWorkerId;
    }

    #endregion

    #region Serialization

    protected override void serializeLoneWorker( BinaryWriter writer )
    {
      writer.Write( LoneWorkersEnabled );
      writer.Write( SelectedLoneWorker );
      writer.Write( OnlyOnlineRadios );
    }

    /// <summary>
    /// From version 8 to 20, the stream holds a list with a control-all flag; the flag is read and
    /// dropped, and the first id is kept while SelectedLoneWorker is 0. From 21, it holds one id,
    /// plus OnlyOnlineRadios from 22. Up to 7, nothing is read.
    /// </summary>
    protected override void deserializeLoneWorker( BinaryReader reader, byte version )
    {
      if ( version > 7 && version < 21 )
      {
        LoneWorkersEnabled = reader.ReadBoolean();
        bool loneWorkersControlAll = reader.ReadBoolean();
        int selectedLoneWorkersCount = reader.ReadInt32();
        for ( int i = 0; i < selectedLoneWorkersCount; ++i )
        {
          int id = reader.ReadInt32();
          if ( SelectedLoneWorker == 0 )
            SelectedLoneWorker = id;
        }
      }
      else if ( version > 20 )
      {
        LoneWorkersEnabled = reader.ReadBoolean();
        SelectedLoneWorker = reader.ReadInt32();
        if(version > 21)
        {
          OnlyOnlineRadios = reader.ReadBoolean();
        }
      }
    }

    #endregion
  }
}
