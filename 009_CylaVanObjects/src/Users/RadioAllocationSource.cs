/*
 * Records where a radio allocation came from: a source kind, which defaults to RadioUser, and a
 * dispatcher id that stays zero unless the two-argument constructor sets it.
 */
namespace CylaVan.Objects.Users
{
    public class RadioAllocationSource
    {
        public RadioAllocationSourceEnum Source { get; set; } = RadioAllocationSourceEnum.RadioUser;
        public int DispatcherId { get; set; }

        public RadioAllocationSource()
        {
        }

        public RadioAllocationSource( RadioAllocationSourceEnum source)
        {
            Source = source;
        }

        public RadioAllocationSource( RadioAllocationSourceEnum source, int dispatcherId)
            : this(source)
        {
            DispatcherId = dispatcherId;
        }
    }
}
