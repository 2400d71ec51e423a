/*
 * A typed collection of radio status profiles on ObjectCollectionBase from GALVETIX.
 */
namespace CylaVan.Objects.RadioStatus
{
    using GALVETIX;

    public partial class RadioStatusProfileCollection : ObjectCollectionBase<RadioStatusProfile>
    {


        public RadioStatusProfileCollection()
        {

        }


    }
}
