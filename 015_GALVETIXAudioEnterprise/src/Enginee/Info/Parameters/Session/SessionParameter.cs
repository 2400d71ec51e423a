namespace GALVETIX.Audio.Enterprise.Enginee.Info.Parameters.Session {
  /// <summary>
  /// Describes abstract session parameter.
  /// </summary>
  public class SessionParameter : ParameterInfo
  {
    /// <summary>
    /// Initializes session parameter.
    /// </summary>
    public SessionParameter(SessionParameters id, object value)
      : base((byte)id)
    {
      Value = value;
    }

    /// <summary>
    /// Parameter ID.
    /// </summary>
    public new SessionParameters Id
    {
      get
      {
        // The stored byte is cast back to the session enum; a byte with no named member still
        // casts to a numeric enum value.
        return (SessionParameters)base.Id;
      }
    }

    /// <summary>
    /// Dumps information to writer.
    /// </summary>
    public void Dump(System.IO.TextWriter writer)
    {
      // Null values print as NULL so the line is always written, even when there is no value.
      writer.WriteLine("Parameter[" + this.Id + "] = " + (this.Value == null ? "NULL" : this.Value.ToString()));
    }
  }
}
