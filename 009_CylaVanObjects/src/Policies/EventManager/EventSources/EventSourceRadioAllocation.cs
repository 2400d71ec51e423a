using System;
using System.Collections.Generic;
using System.IO;
using BelneLin;
using BelneLin.Helpers;

namespace CylaVan.Objects.Policies.EventManager.EventSources
{
  /// <summary>
  /// This type of rule source is using for triggering event when particular radio unit signs in or out.
  /// </summary>
  public class EventSourceRadioAllocation : EventSource
  {
    private const byte C_VERSION = 2;

    /// <summary>
    /// Gets list of the selected users.
    /// If list is empty - rule will be triggered for all additional radio users.
    /// </summary>
    public List<int> Users { get; } = new List<int>();


    /// <summary>
    /// Initializes a new instance of the <see cref="EventSourceRadioAllocation"/> class.
    /// </summary>
    public EventSourceRadioAllocation()
    { }


    /// <summary>
    /// Initializes a new instance of the <see cref="EventSourceRadioAllocation"/> class.
    /// </summary>
    public EventSourceRadioAllocation(BinaryReader reader) : base(reader)
    { }


    /// <summary>
    /// This flag indicates that rule will be triggered when additional radio user signs in.
    /// </summary>
    public bool ProcessSignIn { get; set; }

    /// <summary>
    /// This flag indicates that rule will be triggered when additional radio user signs out.
    /// </summary>
    public bool ProcessSingOut { get; set; }

    /// <summary>
    /// This flag indicates that rule will be triggered when access to radio device is blocked.
    /// </summary>
    public bool ProcessFailedSignIn { get; set; }


    /// <summary>
    /// This method will test if rule needs to be triggered during this event.
    /// </summary>
    public bool TestUser(int radioUserId, SignKind kind)
    {
      // A non-empty Users list restricts the rule to those users; any other non-zero id is rejected here
      // before the event kind is checked.
      if (Users.Count > 0
        && radioUserId != 0
        && !Users.Contains(radioUserId))
        return false;

      // After the filter above this condition always holds, so the result depends only on whether
      // the event kind is enabled.
      if (Users.Count == 0
        || radioUserId == 0
        || Users.Contains(radioUserId))
      {
        // && binds tighter than ||, so each kind is paired only with its own flag.
        if (kind == SignKind.SignIn && ProcessSignIn
          || kind == SignKind.SignOut && ProcessSingOut
          || kind == SignKind.FailedSignIn && ProcessFailedSignIn)
          return true;
      }
      return false;
    }


    public override string Description
    {
      get
      {
        string text = string.Empty;
        if (ProcessSignIn)
          text += Properties.Resources.Text_UserSignIn + "; ";
        if (ProcessSingOut)
          text += Properties.Resources.Text_UserSignOut + "; ";
        if (ProcessFailedSignIn)
          text += Properties.Resources.Text_UserBlocked + "; ";
        return string.Format("{0}{1}: {2}; {3}", base.Description, Properties.Resources.Text_SelectedRadioUsers, Users.Count == 0 ? Properties.Resources.Text_All : Users.Count.ToString(), text);
      }
    }

    public override EventSourceType SourceType => EventSourceType.RadioAllocation;


    /// <summary>
    /// Field order here must match deserialize exactly; the version byte comes first so older
    /// payloads can still be read.
    /// </summary>
    protected override void serialize(BinaryWriter writer)
    {
      writer.Write(C_VERSION);

      writer.Write(ProcessSignIn);
      writer.Write(ProcessSingOut);
      writer.Write(ProcessFailedSignIn);
      Users.Serialize(writer);
    }

    protected override void deserialize(BinaryReader reader)
    {
      var version = reader.ReadByte();
      ProcessSignIn = reader.ReadBoolean();
      ProcessSingOut = reader.ReadBoolean();
      // Version 1 payloads carry no failed sign-in flag, so it keeps its default of false.
      if (version > 1)
        ProcessFailedSignIn = reader.ReadBoolean();
      Users.Deserialize(reader);
    }
  }
}
