/*
 * Gives every icon set an identity: two sets are equal when their IconSetGuid values match,
 * whatever their concrete type. The hash uses the same Guid, so sets work as dictionary keys, and
 * ToString shows Caption.
 */
using System;

namespace CylaVan.Vault.Images.Sets
{
    public abstract class BaseIconSet
    {
        public abstract Guid IconSetGuid
        {
            get;
        }

        public abstract string Caption
        {
            get;
        }

        public override bool Equals(object obj)
        {
            BaseIconSet iconSet = obj as BaseIconSet;
            if (iconSet == null)
            {
                return false;
            }
            return iconSet.IconSetGuid == IconSetGuid;
        }

        public override int GetHashCode()
        {
            return IconSetGuid.GetHashCode();
        }

        public override string ToString()
        {
            return Caption;
        }
    }
}
