using System;

namespace BelneLin.Map.CoordinateConverter;

/// <summary>
/// Angle helpers of the coordinate converters.
/// </summary>
public static class Util
{
    public static double ToRadians(double degrees) => degrees * Math.PI / 180d;

    public static double ToDegrees(double radians) => radians * 180d / Math.PI;

    public static double SinSquared(double x) => Math.Sin(x) * Math.Sin(x);

    public static double SinCubed(double x) => Math.Pow(Math.Sin(x), 3);

    public static double CosCubed(double x) => Math.Pow(Math.Cos(x), 3);
}
