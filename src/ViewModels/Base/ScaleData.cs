/*
 * Holds page-scaling figures for printing. Sizes are stored in portrait form, and OriginalSize and
 * ScaledSize swap width and height when PgOrientation is Landscape. ScaleX and ScaleY start at 1,
 * meaning no scaling until a caller sets them.
 */
using System.Windows;
using System.Printing;

namespace VALNEVIK.Huxley.RF.Reports.ViewModels.Base
{
    public class ScaleData
    {
        /// <summary>
        /// Read on every access to OriginalSize and ScaledSize, so changing it flips both sizes at
        /// once.
        /// </summary>
        public PageOrientation PgOrientation;
        /// <summary>
        /// Always stored as portrait. For example, 800 by 1100 reads back as 1100 by 800 through
        /// OriginalSize in landscape.
        /// </summary>
        public Size OriginalSizeAsPortrait;
        public Size ScaledSizeAsPortrait;

        public Size OriginalSize
        {
            get
            {
                if (PgOrientation == PageOrientation.Portrait)
                    return OriginalSizeAsPortrait;
                else if (PgOrientation == PageOrientation.Landscape)
                    return new Size(OriginalSizeAsPortrait.Height, OriginalSizeAsPortrait.Width);
                // Any orientation other than Portrait or Landscape, such as ReversePortrait,
                // ReverseLandscape or Unknown, yields Size.Empty.
                return Size.Empty;
            }
        } 
        public Size ScaledSize
        {
            get
            {
                if (PgOrientation == PageOrientation.Portrait)
                    return ScaledSizeAsPortrait;
                else if (PgOrientation == PageOrientation.Landscape)
                    return new Size(ScaledSizeAsPortrait.Height, ScaledSizeAsPortrait.Width);
                // As with OriginalSize, reversed or unknown orientations give Size.Empty.
                return Size.Empty;
            }
        }

        /// <summary>
        /// Public fields with no link to the sizes above; callers keep them consistent.
        /// </summary>
        public double ScaleX = 1;
        public double ScaleY = 1;
    }
}
