namespace CylaVan.Objects.Policies.BeaconFirebird
{
  /// <summary> Информация для политики, которая подтверждает получение Маяком Firebird-сообщения</summary>
  public class PolicyInfoBeaconFirebird : PolicyInfoBase
  {
    /// <summary>
    /// State holder for the beacon rule.
    /// </summary>
    public PolicyInfoBeaconFirebird(int id) : base(id) { }
  }
}
