namespace Galvetix.Common.User
{
    /// <summary>
    /// Settings of the signed-in user for this session.
    /// </summary>
    public static class UserSetting
    {
        /// <summary>
        /// The office (事業所) the user works in; written into error logs.
        /// </summary>
        public static string SelectedJgy { get; set; } = "";

        /// <summary>
        /// Factor applied to fonts and sizes of the controls; 1 is 100 %.
        /// </summary>
        public static float LayoutScaleFactor { get; set; } = 1f;
    }
}
