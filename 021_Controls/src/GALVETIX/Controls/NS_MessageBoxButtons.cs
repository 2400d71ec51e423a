namespace GALVETIX.Controls
{
    public enum NS_MessageBoxButtons
    {
        /// <summary>
        /// Order matters if callers map these values by position.
        /// </summary>
        OK,         // Միայն “OK” կոճակը
        YesNoCancel,// Կոճակներ՝ “Yes”, “No”, “Cancel”
        YesNo,      // Կոճակներ՝ “Yes”, “No”
        OK_Cancel   // Կոճակներ՝ “OK”, “Cancel”
    }
}
