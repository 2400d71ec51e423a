/*
 * A sealed generic type limited to Widget subclasses, holding no state and doing nothing in its
 * constructor.
 */
using GALVETIX.AppFramework.UICore.Data;
using GALVETIX.AppFramework.UICore.Communication;

namespace GALVETIX.AppFramework.UICore
{
    public sealed class GlobalActionsGroup<WGT> where WGT : Widget
    {
        public GlobalActionsGroup()
        {

        }
    }
}
