/*
 * A device icon set that shows rectangular state images and stamps rank marks on top of the main
 * image built by the base class. A subclass supplies the Rank. The Rank chooses the number of
 * marks (one, two or three) and their shape: stripes for ranks named with I, crosses otherwise.
 * The marks are drawn along the top edge, centred as a group on the image.
 */
using System.Drawing;
using DevExpress.Utils;

namespace CylaVan.Vault.Images.Sets
{
    public abstract class BaseArmyIconSet : BaseDeviceIconSet
    {
        public abstract Rank Rank { get; }
        /// <summary>
        /// Marks sit at the very top of the image, at y = 0.
        /// </summary>
        private const byte Y_OFFSET = 0;

        protected override ImageCollection State16
        {
            get { return DeviceImagesContainer.RectStates16; }
        }

        protected override ImageCollection State24
        {
            get { return DeviceImagesContainer.RectStates24; }
        }

        protected override ImageCollection State32
        {
            get { return DeviceImagesContainer.RectStates32; }
        }

        protected override ImageCollection State48
        {
            get { return DeviceImagesContainer.RectStates48; }
        }

        protected override ImageCollection TreeState24
        {
            get { return DeviceImagesContainer.TreeRectStates24; }
        }

        protected override Image changeMainImage(Image img, ImageSize size)
        {
            var changedImage = base.changeMainImage(img, size);
            switch (Rank)
            {
                case Rank.I:
                case Rank.X:
                    drawRank1(changedImage, size);
                    break;
                case Rank.II:
                case Rank.XX:
                    drawRank2(changedImage, size);
                    break;
                case Rank.III:
                case Rank.XXX:
                    drawRank3(changedImage, size);
                    break;
            }

            return changedImage;
        }

        private Image getRankImg(ImageSize size)
        {
            // Uses the first letter of the enum name, so I, II and III get stripes and X, XX and
            // XXX get crosses; an unknown size falls back to the 16 images.
            char firstLetter = Rank.ToString()[0];
            switch (size)
            {
                case ImageSize.Images_16:
                    return firstLetter == 'I' ? ImagesRes.stripe_16 : ImagesRes.cross_16;
                case ImageSize.Images_24:
                    return firstLetter == 'I' ? ImagesRes.stripe_24 : ImagesRes.cross_24;
                case ImageSize.Images_32:
                    return firstLetter == 'I' ? ImagesRes.stripe_32 : ImagesRes.cross_32;
                case ImageSize.Images_48:
                    return firstLetter == 'I' ? ImagesRes.stripe_48 : ImagesRes.cross_48;
            }

            return firstLetter == 'I' ? ImagesRes.stripe_16 : ImagesRes.cross_16;
        }

        private void drawRank1(Image img, ImageSize size)
        {
            var rankImg = getRankImg(size);
            // Setting the mark's resolution to the target's DPI makes DrawImage at a point draw it
            // at its own pixel size rather than rescaled.
            using (var graph = Graphics.FromImage(img))
            {
                (rankImg as Bitmap).SetResolution(graph.DpiX, graph.DpiY);
                // Centres the mark; for a 32-wide image and an 8-wide mark, x = 16 - 4 = 12.
                graph.DrawImage(rankImg, img.Width / 2 - rankImg.Width / 2, Y_OFFSET);
            }
        }

        private void drawRank2(Image img, ImageSize size)
        {
            Image rankImg = getRankImg(size);
            // The gap between the two marks is twice space, one mark width. With image 32, mark 8
            // and space 4, the marks land at x = 4 and x = 20, each 4 pixels from the centre.
            int space = rankImg.Width/2;
            using (var graph = Graphics.FromImage(img))
            {
                (rankImg as Bitmap).SetResolution(graph.DpiX, graph.DpiY);
                graph.DrawImage(rankImg, img.Width / 2 - rankImg.Width  - space, Y_OFFSET);
                graph.DrawImage(rankImg, img.Width / 2 + space, Y_OFFSET);
            }
        }

        private void drawRank3(Image img, ImageSize size)
        {
            Image rankImg = getRankImg(size);
            int space = rankImg.Width/2;
            using (var graph = Graphics.FromImage(img))
            {
                (rankImg as Bitmap).SetResolution(graph.DpiX, graph.DpiY);
                // The middle mark starts half a mark left of centre, and the outer marks sit one
                // mark width plus space away. With image 32 and mark 8, the marks land at x = 0,
                // 12 and 24.
                var xCenter = img.Width/2 - space;
                graph.DrawImage(rankImg, xCenter, Y_OFFSET);
                graph.DrawImage(rankImg, xCenter - rankImg.Width - space, Y_OFFSET);
                graph.DrawImage(rankImg, xCenter + rankImg.Width + space, Y_OFFSET);
            }
        }
    }
}
