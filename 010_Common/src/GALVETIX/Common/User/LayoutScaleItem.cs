namespace Galvetix.Common.User;

/// <summary>
/// レイアウトスケールを表し、値と表示名を一緒に保持する。
/// </summary>
public sealed record class LayoutScaleItem(EnumLayoutScale ScaleType, string DisplayName, float ScaleFactor)
{
    /// <summary>
    /// レイアウトスケールを文字列に変換し、表示名を返す。
    /// </summary>
    public override string ToString() => DisplayName;
}
