/*
 * Bridges a generic enum conversion to a non-generic base, so the import attribute can call
 * BaseTransform with an int without knowing T; the result comes back as IConvertible.
 */
using System;
using BelneLin.Helpers;

namespace CylaVan.Objects.ImportExport.Attributes {
    public abstract class BaseEnumTransform
    {
        public abstract IConvertible BaseTransform(int value);
    }
    public class EnumTransform<T> : BaseEnumTransform where T : struct, IConvertible{

        public T Transform(int value) {
            return EnumConverter<T>.Convert(value);
        }

        public override IConvertible BaseTransform(int value) {
            return Transform(value);
        }
    }
}
