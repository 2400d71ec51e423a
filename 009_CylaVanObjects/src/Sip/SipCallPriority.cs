namespace CylaVan.Objects.Sip
{
    /// <summary>
    /// Enum значений приоритета вызова
    /// </summary>
    public enum SipCallPriority
    {
        /// <summary>
        /// Values rise as urgency falls, from Urgent at 0 to Low at 3.
        /// </summary>
        Urgent = 0,

        Hight = 1,

        Normal = 2,

        Low = 3
    }
}
