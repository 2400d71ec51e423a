/*
 * Import and export attribute for enum values. Export writes the value's integer form. Import
 * parses an integer and validates it against the enum named by the transformer's generic argument,
 * then converts it with the transformer. For example, EnumTransform<E> makes E the checked type. A
 * non-generic transformer, or a non-enum argument, skips validation.
 */
using System;
using System.Linq;

namespace CylaVan.Objects.ImportExport.Attributes {
    public class EnumImportExportAttribute : BaseImportExportAttribute {

        public Type TransformerType { get; set; }

        public BaseEnumTransform Transformer { get; }

        public EnumImportExportAttribute(string name, Type transformerType) : base(name) {
            TransformerType = transformerType;
            // The transformer type must derive from BaseEnumTransform and have a public
            // parameterless constructor, or building the attribute fails.
            Transformer = (BaseEnumTransform)Activator.CreateInstance(transformerType);
        }

        public override string Export(object value) {
            return Convert.ToInt32(value).ToString();
        }

        public override object Import(string value) {
            if (!int.TryParse(value, out int iValue))
                throw new Exception("Cannot parse int value");
            var arg = TransformerType.GetGenericArguments().FirstOrDefault();
            if (arg != null && arg.IsEnum) {
                // The underlying type serves the non-flags check, where IsDefined compares the
                // value converted to that type. A number out of its range, such as 300 for a
                // byte-based enum, makes ChangeType throw OverflowException.
                var underlyingType = Enum.GetUnderlyingType(arg);
                var isFlags = arg.CustomAttributes.FirstOrDefault(a => a.AttributeType == typeof(FlagsAttribute));
                if (isFlags != null) {
                    // Flags enums accept any combination of defined bits. With members 1, 2 and 4,
                    // the union is 7, so 5 passes and 8 fails.
                    var all = Enum.GetValues(arg).Cast<dynamic>().Aggregate((e1, e2) => e1 | e2);
                    if (((int)all & iValue) != iValue)
                        throw new Exception("Enum value is not valid");
                }
                else if (!Enum.IsDefined(arg, Convert.ChangeType(iValue, underlyingType)))
                    throw new Exception("Enum value is not valid");
            }
            return Transformer.BaseTransform(iValue);
        }
    }
}
