namespace GALVETIX.Controls
{
    public enum NS_MessageBoxIcon
    {
        //
        // Summary:
        //     The message box contains no symbols.
        None = 0,
        /// <summary>
        /// Warning shows the warning symbol; numbering matches the other icon values.
        /// </summary>
        Warning = 1,
        //
        // Summary:
        //     The message box contains a symbol consisting of white X in a circle with a
        //     red background.
        Error = 2,
        //
        // Summary:
        //     The message box contains a symbol consisting of a question mark in a circle.
        Question = 3,
        //
        // Summary:
        //     The message box contains a symbol consisting of a lowercase letter i in a circle.
        Information = 4
    }
}
