namespace CylaVan.Objects.Policies.IdleTime
{
}
