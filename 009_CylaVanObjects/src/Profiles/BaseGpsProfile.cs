/*
 * Abstract base for GPS profiles that adds only an IsDefault flag.
 */
namespace CylaVan.Objects.Profiles
{
	public abstract class BaseGpsProfile : ObjectBase
	{
		public bool IsDefault { get; set; }
	}
}
