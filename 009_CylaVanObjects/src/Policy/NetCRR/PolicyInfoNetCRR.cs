/*
 * Runtime policy info for NetCRR, identified only by its policy id.
 */
using System;
using System.Runtime.Serialization;
using BelneLin.Policies;

namespace CylaVan.Objects.Policy.NetCRR {
  [DataContract(IsReference=true), Serializable()]
  public class PolicyInfoNetCRR : PolicyInfoBase {

    public PolicyInfoNetCRR(int policyId) : base(policyId) {}
  }
}
