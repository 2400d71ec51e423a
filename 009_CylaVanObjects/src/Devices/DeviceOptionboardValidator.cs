
namespace CylaVan.Objects.Devices
{
    /// <summary>
    /// Класс обеспечивает проверку типа бортового устройства, сконфигурированного для радио, на совместимость с различными режимами раобты распределенной сети GPS или TLM.
    /// </summary>
    public static class DeviceOptionboardValidator
    {
        /// <summary>
        /// Проверяет, что тип бортового устройства позволяет его использовать с сообщениями протокола Motorolo в режиме GPS для MOTOTRBO.
        /// </summary>
        /// <param name="optionboardType">тип (ревизия) бортового устройства, подключенного к радио</param>
        /// <returns>true - конфигурация возможна, false - конфигурация не возможна</returns>
        public static bool AllowMotorolaGps(DeviceOptionboardTypes optionboardType)
        {
            // Only these two option board types are refused. All other types, including None, are
            // allowed.
            switch (optionboardType)
            {
                case DeviceOptionboardTypes.SwiftV1Tr001_OB:
                case DeviceOptionboardTypes.SwiftV2Tr001_OB_IP:
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Проверяет, что тип бортового устройства позволяет его использовать с расширенными сообщениями протокола для работы в сети GPS.
        /// </summary>
        /// <param name="optionboardType">тип (ревизия) бортового устройства, подключенного к радио</param>
        /// <returns>true - конфигурация возможна, false - конфигурация не возможна</returns>
        public static bool AllowExtendedGps(DeviceOptionboardTypes optionboardType)
        {
            // Refused only when there is no option board or a Mobile_BT_IP board. Every other type
            // is allowed.
            switch (optionboardType)
            {
                case DeviceOptionboardTypes.None:
                case DeviceOptionboardTypes.Mobile_BT_IP:
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Проверяет, что тип бортового устройства позволяет его использовать с сообщениями протокола Motorolo в режиме работы сети TLM.
        /// </summary>
        /// <param name="optionboardType">тип (ревизия) бортового устройства, подключенного к радио</param>
        /// <returns>true - конфигурация возможна, false - конфигурация не возможна</returns>
        public static bool AllowMotorolaTlm(DeviceOptionboardTypes optionboardType)
        {
            // Allowed for every option board type. The parameter is not read.
            return true;
        }

        /// <summary>
        /// Проверяет, что тип бортового устройства позволяет его использовать с расширенными сообщениями протокола для работы в сети TLM.
        /// </summary>
        /// <param name="optionboardType">тип (ревизия) бортового устройства, подключенного к радио</param>
        /// <returns>true - конфигурация возможна, false - конфигурация не возможна</returns>
        public static bool AllowExtendedTlm(DeviceOptionboardTypes optionboardType)
        {
            // This is the union of the types refused by AllowMotorolaGps and AllowExtendedGps.
            switch (optionboardType)
            {
                case DeviceOptionboardTypes.None:
                case DeviceOptionboardTypes.SwiftV1Tr001_OB:
                case DeviceOptionboardTypes.SwiftV2Tr001_OB_IP:
                case DeviceOptionboardTypes.Mobile_BT_IP:
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Проверяет, что тип бортового устройства позволяет его использовать с сообщениями протокола Motorolo в режиме работы сети TMS.
        /// </summary>
        /// <param name="optionboardType">тип (ревизия) бортового устройства, подключенного к радио</param>
        /// <returns>true - конфигурация возможна, false - конфигурация не возможна</returns>
        public static bool AllowMotorolaTms(DeviceOptionboardTypes optionboardType)
        {
            // Allowed for every option board type. The parameter is not read.
            return true;
        }

        /// <summary>
        /// Проверяет, что тип бортового устройства позволяет его использовать с расширенными сообщениями протокола для работы в сети TMS.
        /// </summary>
        /// <param name="optionboardType">тип (ревизия) бортового устройства, подключенного к радио</param>
        /// <returns>true - конфигурация возможна, false - конфигурация не возможна</returns>
        public static bool AllowExtendedTms(DeviceOptionboardTypes optionboardType)
        {
            // This check works as an allow-list. Mobile_BT_IP is the only type that passes, so any
            // new type is refused by default.
            if (optionboardType == DeviceOptionboardTypes.Mobile_BT_IP)
            {
				return true;
			}

            return false;
        }

        /// <summary>
        /// Проверяет, что тип бортового устройства позволяет его использовать с сообщениями протокола Motorolo в режиме работы сети JTS.
        /// </summary>
        /// <param name="optionboardType">тип (ревизия) бортового устройства, подключенного к радио</param>
        /// <returns>true - конфигурация возможна, false - конфигурация не возможна</returns>
        public static bool AllowMotorolaJts(DeviceOptionboardTypes optionboardType)
        {
            // Allowed for every option board type. The parameter is not read.
            return true;
        }

        /// <summary>
        /// Проверяет, что тип бортового устройства позволяет его использовать с расширенными сообщениями протокола для работы в сети JTS.
        /// </summary>
        /// <param name="optionboardType">тип (ревизия) бортового устройства, подключенного к радио</param>
        /// <returns>true - конфигурация возможна, false - конфигурация не возможна</returns>
        public static bool AllowExtendedJts(DeviceOptionboardTypes optionboardType)
        {
            // Allow-list of types. Any type not named here, including None, is refused.
            switch (optionboardType)
            {
                case DeviceOptionboardTypes.SwiftV1_OB:
                case DeviceOptionboardTypes.SwiftV1Tr001_OB:
                case DeviceOptionboardTypes.SwiftV2_OB_IP:
                case DeviceOptionboardTypes.SwiftV2Tr001_OB_IP:
                case DeviceOptionboardTypes.SwiftDT200_UsbIP_IP:
                case DeviceOptionboardTypes.SwiftDT500_UsbNonIp:
                case DeviceOptionboardTypes.SwiftDT600_UsbIP_IP:
                case DeviceOptionboardTypes.Mobile_BT_IP:
                    return true;
            }

            return false;
        }
    }
}
