/*
 * Looks up a map-object icon by first choosing a per-size image list from ObjectsImagesContainer
 * and then a position in it for the requested MapObjectImageInfo. The positions are protected
 * fields, so a derived set can remap them without overriding GetImage.
 */
using System.Drawing;
using System.Windows.Forms;
using CylaVan.Objects;
using CylaVan.Objects.Images;

namespace CylaVan.Vault.Images.Sets
{
    public abstract class BaseObjectsIconSet : BaseIconSet
    {
        /// <summary>
        /// Positions of each object icon within the Icons16/24/32/48 lists.
        /// </summary>
        protected int m_fireIndex = 1;
        protected int m_pointIndex = 2;
        protected int m_houseIndex = 3;
        protected int m_policeIndex = 4;
        protected int m_warningIndex = 5;
        protected int m_pathPointIndex = 6;
        protected int m_cameraIndex = 8;

        protected int m_emergencyIndex = 0;

        /// <summary>
        /// An unrecognized size uses the 16 list, and any value without a case gets the house icon
        /// instead of throwing.
        /// </summary>
        public virtual Image GetImage(MapObjectImageInfo imageInfo, ImageSize size)
        {
            ImageList imageList = null;
            switch (size)
            {
                case ImageSize.Images_16:
                    imageList = ObjectsImagesContainer.Icons16;
                    break;
                case ImageSize.Images_24:
                    imageList = ObjectsImagesContainer.Icons24;
                    break;
                case ImageSize.Images_32:
                    imageList = ObjectsImagesContainer.Icons32;
                    break;
                case ImageSize.Images_48:
                    imageList = ObjectsImagesContainer.Icons48;
                    break;
                default:
                    imageList = ObjectsImagesContainer.Icons16;
                    break;
            }

            switch (imageInfo)
            {
                case MapObjectImageInfo.Emergency:
                    return imageList.Images[m_emergencyIndex];
                case MapObjectImageInfo.Fire:
                    return imageList.Images[m_fireIndex];
                case MapObjectImageInfo.House:
                    return imageList.Images[m_houseIndex];
                case MapObjectImageInfo.Point:
                    return imageList.Images[m_pointIndex];
                case MapObjectImageInfo.Police:
                    return imageList.Images[m_policeIndex];
                case MapObjectImageInfo.Warning:
                    return imageList.Images[m_warningIndex];
                case MapObjectImageInfo.PathPoint:
                    return imageList.Images[m_pathPointIndex];
                case MapObjectImageInfo.Camera:
                    return imageList.Images[m_cameraIndex];

                default:
                    return imageList.Images[m_houseIndex];
            }
        }
    }
}
