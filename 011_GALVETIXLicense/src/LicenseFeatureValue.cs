/*
 * Holds the state a loaded licence grants to one option: the on/off Value, the payload type, the
 * payload, and an expiry flag. The constructor runs the payload through NormalizeFeatureData,
 * which LicenseFeature also uses for its defaults. Conversion errors are caught and replaced by a
 * fallback for each type, so Data always has the runtime type DataType implies.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using GALVETIX.Time;

namespace GALVETIX.License
{
    /// <summary>
    /// Класс описывающий значение опции лицензии
    /// </summary>
    public class LicenseFeatureValue
    {
        /// <summary>
        /// Конструктор класса
        /// </summary>
        /// <param name="value">Значение</param>
        /// <param name="data">Доп. данные</param>
        public LicenseFeatureValue(bool value, FeatureDataTypes dataType, object data, bool emptyListMeansAny = false)
        {
            Value = value;
            DataType = dataType;
            // After this step Data can be cast by DataType without type checks.
            Data = NormalizeFeatureData(dataType, data);
            EmptyListMeansAny = emptyListMeansAny;
        }

        /// <summary>
        /// For null input or a failed conversion it returns false, 0, DateTimeEx.MinValue, an empty
        /// string, an empty read-only list, or item (0, ""). For example, Bool with "True" gives
        /// true, but "yes" makes Convert.ToBoolean throw, which gives false.
        /// </summary>
        public static object NormalizeFeatureData(FeatureDataTypes dataType, object data)
        {
            switch (dataType)
            {
                case FeatureDataTypes.Bool:
                    if (data == null)
                        return false;
                    try
                    {
                        return Convert.ToBoolean(data);
                    }
                    catch { }
                    return false;
                case FeatureDataTypes.Integer:
                    if (data == null)
                        return 0;
                    try
                    {
                        return Convert.ToInt32(data);
                    }
                    catch { }
                    return 0;
                case FeatureDataTypes.DateTime:
                    if (data == null)
                        return DateTimeEx.MinValue;
                    try
                    {
                        // An existing DateTimeEx is returned unchanged; any other value goes to
                        // the DateTimeEx constructor, and if that throws the result is MinValue.
                        if (data is DateTimeEx)
                            return (DateTimeEx)data;
                        else
                            return new DateTimeEx(data);
                    }
                    catch { }
                    return DateTimeEx.MinValue;
                case FeatureDataTypes.String:
                    if (data == null)
                        return string.Empty;
                    try
                    {
                        return data.ToString();
                    }
                    catch { }
                    return string.Empty;
                case FeatureDataTypes.List:
                case FeatureDataTypes.SerialList:
                    // Only IList<string> is accepted; a string[] qualifies, but a List<object>
                    // falls back to an empty list.
                    if (data == null || !(data is IList<string>))
                        return new ReadOnlyCollection<string>(new List<string>(0));
                    try
                    {
                        // ReadOnlyCollection wraps the caller's list rather than copying it, so
                        // later changes to that list show through Data.
                        return new ReadOnlyCollection<string>((IList<string>)data);
                    }
                    catch { }
                    return new ReadOnlyCollection<string>(new List<string>(0));
                case FeatureDataTypes.Enumerator:
                    if (data == null || !(data is FeatureDataEnumeratorItem))
                        return new FeatureDataEnumeratorItem(0, string.Empty);
                    try
                    {
                        return (FeatureDataEnumeratorItem)data;
                    }
                    catch { }
                    return new FeatureDataEnumeratorItem(0, string.Empty);
                default:
                    // None and unknown types carry no payload.
                    return null;
            }
        }

        /// <summary>
        /// Значение
        /// </summary>
        public bool Value { get; private set; }

        /// <summary>
        /// Тип дополнительных данных
        /// </summary>
        public FeatureDataTypes DataType { get; private set; }

        /// <summary>
        /// Дополнительные данные
        /// </summary>
        public object Data { get; private set; }
        
        /// <summary>
        /// Срок действия опции лицензии истек
        /// </summary>
        public bool IsExpired { get; set; }
        public bool EmptyListMeansAny { get; set; }
    }
}
