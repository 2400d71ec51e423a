/*
 * Enumerates three size levels, Small, Medium and Large, in ascending order.
 */
namespace Galvetix.Controls.Util
{
    /// <summary>
    /// レイアウト（サブスクリーン）のサイズ指定
    /// </summary>
    public enum LayoutSize
    {
        Small,
        Medium,
        Large,
    }
}
