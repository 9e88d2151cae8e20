/*
 * Formats a per-second size: 1572864 with MB is divided by 1024^2 to give "1.50 MB/s", using the
 * current culture's decimal separator.
 */
using System;

namespace Launcher.Share.Extensions
{
    public static class DoubleExtension
    {
        public enum SizeUnits : int
        {
            Byte, KB, MB, GB, TB, PB, EB, ZB, YB
        }

        public static string ToSizeBySecond(this double value, SizeUnits unit)
        {
            return $"{(value / Math.Pow(1024, (long)unit)).ToString("0.00")} {unit}/s";
        }
    }
}
