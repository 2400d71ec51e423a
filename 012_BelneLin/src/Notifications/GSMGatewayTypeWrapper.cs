using BelneLin.Properties;
using System;

namespace BelneLin.Notifications
{
  /// <summary>
  /// Wrapper class for GSMGatewayType
  /// sets the translated text as ToString value
  /// </summary>
  public class GSMGatewayTypeWrapper
  {
    /// <summary>
    /// Type of the GSM gateway
    /// </summary>
    private readonly GSMGatewayType m_gatewayType;

    /// <summary>
    /// Initializes a new instance of the <see cref="GSMGatewayTypeWrapper"/> class
    /// </summary>
    /// <param name="type">Type of the GSM gateway</param>
    public GSMGatewayTypeWrapper(GSMGatewayType type)
    {
      m_gatewayType = type;
    }

    /// <summary>
    /// Gets Type of the GSM gateway
    /// </summary>
    public GSMGatewayType GatewayType
    {
      get
      {
        return m_gatewayType;
      }
    }

    #region Overrides


    /// <summary>
    /// Checks if obj equals this instance
    /// </summary>
    /// <param name="obj">The obj.</param>
    /// <returns>True if obj wraps the same gateway type</returns>
    public override bool Equals(Object obj)
    {
      // A null obj or an object of another type fails this test, so Equals returns false instead
      // of throwing.
      if (!(obj is GSMGatewayTypeWrapper))
      {
        return false;
      }
      // Two wrappers are equal when they hold the same gateway type, so combo box lookups and
      // selection work on the type rather than the instance.
      return ((GSMGatewayTypeWrapper)obj).m_gatewayType == m_gatewayType;
    }

    /// <summary>
    /// Returns a hash code for this instance
    /// </summary>
    /// <returns>Hash code of the gateway type</returns>
    public override int GetHashCode()
    {
      // Hashes the wrapped type so that wrappers which compare equal always give the same hash
      // code.
      return m_gatewayType.GetHashCode();
    }
    /// <summary>
    /// Returns a <see cref="System.String"/> that represents this instance
    /// </summary>
    /// <returns>The translated text of the gateway type</returns>
    public override string ToString()
    {
      // The text shown to the user comes from the localized resources.
      switch (m_gatewayType)
      {
        case GSMGatewayType.VianettServiceProvider:
          return Resources.GSMGateway_Vianett;
        case GSMGatewayType.SmsBroadcast:
          return Resources.GSMGateway_SmsBroadcast;
        case GSMGatewayType.Clickatell:
          return Resources.GSMGateway_Clickatell;
        case GSMGatewayType.Comport_GSM_Modem:
          return Resources.txtComport_GSM_modem;
        case GSMGatewayType.Gemalto_EHS6T_GSM_Modem_LAN:
          return Resources.txtGemaltoCinterionEHS6TLAN;
        case GSMGatewayType.IntelliSoftware:
          return Resources.GSMGateway_IntelliSoftware;
        // A gateway type without a case here is shown by its raw enum name, untranslated.
        default:
          return m_gatewayType.ToString();
      }
    }

    #endregion
  }
}
