/*
 * Describes one video format by chroma, resolution, aspect and frame rate, where an empty string,
 * Size.Empty or 0 means unset. Value equality covers all four fields, and CompareTo orders formats
 * best-first. SerializeToString and DeserializeFromString convert to and from comma-separated
 * key=value text: serializing skips unset fields, and deserializing ignores unknown or malformed
 * parts.
 */
using BelneLin.Common;
using System.Collections.Generic;
using System.Drawing;
using System;

namespace GALVETIX.Video
{
    public class VideoFormatInfo : IEquatable<VideoFormatInfo>, IComparable<VideoFormatInfo>
    {
        public string Chroma { get; set; } = string.Empty;

        public Size Resolution { get; set; } = Size.Empty;

        public Size Aspect { get; set; } = Size.Empty;

        public int Framerate { get; set; } = 0;

        public bool IsEmpty
        {
            // Blank chroma counts as unset, so a format whose Chroma is only spaces is still
            // empty.
            get { return String.IsNullOrWhiteSpace(Chroma) && Resolution.Equals(Size.Empty) && Aspect.Equals(Size.Empty) && Framerate == 0; }
        }

        public void Update(VideoFormatInfo source)
        {
            Chroma = source.Chroma;
            Resolution = source.Resolution;
            Aspect = source.Aspect;
            Framerate = source.Framerate;
        }

        public override string ToString()
        {
            // Unset fields are left out, and a space goes between the parts present, in the order
            // resolution, aspect, rate, chroma. For example, 640x480 at 4:3, 30 fps and chroma
            // YUY2 gives "640x480 4:3 30 fps YUY2".
            string text = string.Empty;
            if (!Resolution.Equals(Size.Empty))
            {
                if (!String.IsNullOrWhiteSpace(text))
                    text += " ";
                text += String.Format("{0}x{1}", Resolution.Width, Resolution.Height);
            }
            if (!Aspect.Equals(Size.Empty))
            {
                if (!String.IsNullOrWhiteSpace(text))
                    text += " ";
                text += String.Format("{0}:{1}", Aspect.Width, Aspect.Height);
            }
            if (Framerate != 0)
            {
                if (!String.IsNullOrWhiteSpace(text))
                    text += " ";
                text += String.Format("{0} fps", Framerate);
            }
            if (!String.IsNullOrWhiteSpace(Chroma))
            {
                if (!String.IsNullOrWhiteSpace(text))
                    text += " ";
                text += Chroma;
            }
            return text;
        }

        public override bool Equals(object obj)
        {
            VideoFormatInfo info = obj as VideoFormatInfo;
            // Null and objects of other types give false before the typed overload runs; that
            // overload itself needs a non-null argument.
            return info != null && Equals(info);
        }

        public bool Equals(VideoFormatInfo other)
        {
            return Chroma == other.Chroma && Resolution.Equals(other.Resolution) && Aspect.Equals(other.Aspect) && Framerate == other.Framerate;
        }

        public override int GetHashCode()
        {
            // A null Chroma hashes like an empty one, so formats that are equal under Equals share
            // a hash.
            return (Chroma ?? string.Empty).GetHashCode() ^ Resolution.GetHashCode() ^ Aspect.GetHashCode() ^ Framerate.GetHashCode();
        }

        public int CompareTo(VideoFormatInfo other)
        {
            // Every key except chroma sorts descending, because the CompareTo result is negated.
            // The order is resolution width, resolution height, aspect width, aspect height, frame
            // rate, then chroma ascending. For example, 1920x1080 comes before 1280x720, and at
            // equal size and aspect 30 fps comes before 25 fps. Chroma must not be null when that
            // step is reached.
            if (Resolution.Width == other.Resolution.Width && Resolution.Height == other.Resolution.Height)
            {
                if (Aspect.Width == other.Aspect.Width && Aspect.Height == other.Aspect.Height)
                {
                    if (Framerate != other.Framerate)
                        return -(Framerate.CompareTo(other.Framerate));
                    return Chroma.CompareTo(other.Chroma);
                }
                else if (Aspect.Width != other.Aspect.Width)
                    return -(Aspect.Width.CompareTo(other.Aspect.Width));
                else
                    return -(Aspect.Height.CompareTo(other.Aspect.Height));
            }
            else if (Resolution.Width != other.Resolution.Width)
                return -(Resolution.Width.CompareTo(other.Resolution.Width));
            else
                return -(Resolution.Height.CompareTo(other.Resolution.Height));
        }

        public string SerializeToString()
        {
            var list = new List<string>();
            if (!String.IsNullOrWhiteSpace(Chroma))
                list.Add("chroma=" + Chroma);
            if (!Resolution.Equals(Size.Empty))
                list.Add(String.Format("size={0}x{1}", Resolution.Width, Resolution.Height));
            if (!Aspect.Equals(Size.Empty))
                list.Add(String.Format("aspect={0}:{1}", Aspect.Width, Aspect.Height));
            if (Framerate != 0)
                list.Add(String.Format("fps={0}", Framerate));
            // Produces, for example, "chroma=YUY2,size=640x480,aspect=4:3,fps=30"; an all-unset
            // format gives no entries.
            return ConverterString.ListToString(list, v => v, ",");
        }

        public static VideoFormatInfo DeserializeFromString(string value)
        {
            // Blank input yields null rather than an empty format.
            if (string.IsNullOrWhiteSpace(value))
                return null;
            var formatInfo = new VideoFormatInfo();
            foreach (var parameter in ConverterString.StringToList<string>(value, new[] { ',' }))
            {
                int p = parameter.IndexOf('=');
                // Parts with no '=' or a leading '=' are skipped. Keys are trimmed and matched
                // case-insensitively, and unknown keys are ignored.
                if (p > 0)
                {
                    var key = parameter.Substring(0, p).Trim();
                    var val = parameter.Substring(p + 1).Trim();
                    switch (key.ToLowerInvariant())
                    {
                        case "chroma":
                            formatInfo.Chroma = val;
                            break;
                        case "size":
                            // The 'x' separator is found case-insensitively, so "640X480" parses.
                            // A value that fails to parse leaves the field at its default.
                            int px = val.ToLowerInvariant().IndexOf('x');
                            int x, y;
                            if (px > 0 && int.TryParse(val.Substring(0, px), out x) && int.TryParse(val.Substring(px + 1), out y))
                                formatInfo.Resolution = new Size(x, y);
                            break;
                        case "aspect":
                            // Aspect uses ':' as its separator, so "16:9" gives 16x9.
                            int py = val.IndexOf(':');
                            int xx, yy;
                            if (py > 0 && int.TryParse(val.Substring(0, py), out xx) && int.TryParse(val.Substring(py + 1), out yy))
                                formatInfo.Aspect = new Size(xx, yy);
                            break;
                        case "fps":
                            int fps;
                            if (int.TryParse(val, out fps))
                                formatInfo.Framerate = fps;
                            break;
                    }
                }
            }
            return formatInfo;
        }
    }
}
