namespace Galvetix.Common.Enums
{
    /// <summary>
    /// Icon of a message dialog. The numbers are those a message definition carries in its "icon"
    /// entry (0 information, 1 warning, 2 error, 3 question); the upper-case names and the
    /// Windows names Exclamation and Stop are the same icons.
    /// </summary>
    public enum NsMessageBoxIcon
    {
        Information = 0,
        INFORMATION = Information,
        Warning = 1,
        WARNING = Warning,
        Exclamation = Warning,
        Error = 2,
        ERROR = Error,
        Stop = Error,
        Question = 3,
        QUESTION = Question,
    }

    /// <summary>
    /// Preset button sets of a message dialog; a message definition carries the number in its
    /// "buttons" entry. OkCancel is another spelling of OKCancel; Yes is another name of NoYes.
    /// </summary>
    public enum NsMessageButtons
    {
        OK = 0,
        OKCancel = 1,
        OkCancel = OKCancel,
        YesNo = 2,
        NoYes = 3,
        YesCancel = 4,
        NoCancelYes = 5,
        Yes = NoYes,
        CancelOK = 7,
        CancelNoYes = 8,
        CancelNo = 9,
    }

    /// <summary>
    /// Button a preset message dialog returns: 1 Cancel, 2 the affirmative answer (Yes, or OK),
    /// 3 No, as the choice dialog numbers them and as callers test for 2.
    /// </summary>
    public enum NsDialogResult
    {
        Cancel = 1,
        Yes = 2,
        OK = 2,
        No = 3,
    }
}
