namespace GALVETIX.Audio.Enterprise.Enginee.Info.Parameters.Channel {
  /// <summary>
  /// Describes abstract channel parameter.
  /// </summary>
  public class ChannelParameter : ParameterInfo
  {
    /// <summary>
    /// Initializes channel parameter.
    /// </summary>
    public ChannelParameter(ChannelParameters id, object value)
      : base((byte)id)
    {
      Value = value;
    }

    /// <summary>
    /// Parameter ID.
    /// </summary>
    public new ChannelParameters Id
    {
      get
      {
        // The stored byte is cast back to the channel enum; this Id hides the byte Id of the base
        // class.
        return (ChannelParameters)base.Id;
      }
    }

    /// <summary>
    /// Dumps information to writer.
    /// </summary>
    public void Dump(System.IO.TextWriter writer)
    {
      // Same single-line format as the session parameter dump, with NULL shown for a missing
      // value.
      writer.WriteLine("Parameter[" + this.Id + "] = " + (this.Value == null ? "NULL" : this.Value.ToString()));
    }
  }
}
