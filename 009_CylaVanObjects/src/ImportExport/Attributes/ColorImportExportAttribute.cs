/*
 * Writes a Color as its red, green and blue components joined by semicolons, for example
 * "255;128;0", and rebuilds the Color from that text. Alpha is not written, so Color.FromArgb(r,
 * g, b) returns every imported color fully opaque.
 */
using System;
using System.Drawing;
using CylaVan.Objects.Exceptions;

namespace CylaVan.Objects.ImportExport.Attributes
{
    public class ColorImportExportAttribute : BaseImportExportAttribute
    {
        #region Constructors
        public ColorImportExportAttribute(String name)
            : base(name)
        {
        }
        #endregion//Constructors

        #region Override methods
        public override String Export(Object value)
        {
            if (!(value is Color))
            {
                throw new WrongParameterTypeException("value", "Color");
            }
            Color color = (Color)value;
            return String.Format("{0};{1};{2}", color.R, color.G, color.B);
        }

        public override Object Import(String value)
        {
            String [] elements = value.Split(';');
            // Fields after the third are ignored. Each of the first three must be a number from 0
            // to 255, or Byte.Parse throws.
            if (elements.Length < 3)
            {
                throw new Exception("Wrong Color format");
            }
            Byte r = Byte.Parse(elements[0]);
            Byte g = Byte.Parse(elements[1]);
            Byte b = Byte.Parse(elements[2]);

            return Color.FromArgb(r, g, b);
        }
        #endregion//Override methods
    }
}
