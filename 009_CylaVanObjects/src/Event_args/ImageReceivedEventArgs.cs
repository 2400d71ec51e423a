/*
 * Carries an image with a title and description and can round-trip it through a binary stream.
 * Serialize writes both strings, then the image's byte length as an Int32, then the bytes;
 * Deserialize reads the same fields in that order. Render serializes into memory and returns the
 * resulting bytes.
 */
using System;
using System.Drawing;
using System.IO;
using BelneLin.Common;
using BelneLin.Helpers;

namespace CylaVan.Objects.Event_args {
    public class ImageReceivedEventArgs : EventArgs, ISerializableObject {
        public string Title { get; private set; }
        public string Description { get; private set; }
        public Image Image { get; private set; }
        public ImageReceivedEventArgs(string title, string description, Image image) {
            Title = title;
            Description = description;
            Image = image;
        }

        public ImageReceivedEventArgs(BinaryReader reader) {
            Deserialize(reader);
        }
        public void Serialize(BinaryWriter writer) {
            writer.Write(Title);
            writer.Write(Description);
            var imageBytes = ImageHelper.GetImageBytes(Image);
            writer.Write(imageBytes.Length);
            writer.Write(imageBytes);
        }

        public void Deserialize(BinaryReader reader) {
            Title = reader.ReadString();
            Description = reader.ReadString();
            // The Int32 prefix tells ReadBytes exactly how many bytes belong to the image, so any
            // fields after it stay aligned.
            var imageLength = reader.ReadInt32();
            var imageBytes = reader.ReadBytes(imageLength);
            Image = ImageHelper.GetImageFromBytes(imageBytes);
        }

        public byte[] Render() {
            using (MemoryStream ms = new MemoryStream()) {
                Serialize(new BinaryWriter(ms));
                return ms.ToArray();
            }
        }
    }
}
