using System;

namespace BelneLin.Notifications
{
  /// <summary>
  /// Used to specify an attachment
  /// </summary>
  public class AttachmentInfo
  {
    /// <summary>
    /// Gets or sets Filepath of the attachment
    /// </summary>
    public String Filepath
    {
      get;
      set;
    }

    /// <summary>
    /// Gets or sets Name of the file
    /// </summary>
    public String Filename
    {
      get;
      set;
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="AttachmentInfo"/> class
    /// </summary>
    /// <param name="filepath">Filepath of the attachment</param>
    /// <param name="filename">Name of the file</param>
    public AttachmentInfo(String filepath, String filename)
    {
      // Both values are stored as given, with no check for null or empty and no check that the
      // file exists.
      Filepath = filepath;
      // Filename is kept apart from Filepath, so the name an attachment is given can differ from
      // the name of the file on disk.
      Filename = filename;
    }
  }
}
