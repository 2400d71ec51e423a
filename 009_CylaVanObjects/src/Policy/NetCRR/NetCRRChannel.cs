/*
 * Channel type adding nothing beyond what ObjectBase provides.
 */
using BelneLin.Common;

namespace CylaVan.Objects.Policy.NetCRR {
  public class NetCRRChannel : ObjectBase {
  }
}
