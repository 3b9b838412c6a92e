/*
 * A print preview page that starts with an empty Grid header, a ReportBodyStackPanel body and an
 * empty Grid footer, sets default font values and renders itself as soon as it is constructed.
 * OnRender paints the page background from the size info and then a text or picture watermark, in
 * the same way as ReportPrintPage.
 */
using System.Windows;
using System.Windows.Media;
using System.Windows.Documents;
using System.Windows.Controls;
using VALNEVIK.Huxley.RF.Core.Presentation.Controls;
using VALNEVIK.Huxley.RF.Core.Presentation.Controls.RibbonComponents.Dialogs;
using VALNEVIK.Huxley.RF.Core.Presentation.Documents;
using VALNEVIK.Huxley.RF.Core.Presentation.Views;


namespace VALNEVIK.Huxley.RF.Reports.Documents
{
    /// <summary>
    /// Represents the page used to perform Print Preview of a RFDocument.
    /// </summary>
    public sealed class ReportPrintPreviewPage : RFPrintPage
    {
        public ReportPrintPreviewPage(ReportPageSizeInfo pageSizeInfo) : base(pageSizeInfo)
        {
            HeaderVisual = new Grid();
            BodyVisual = new ReportBodyStackPanel();
            FooterVisual = new Grid();

           // set default header and body font details.
            this.FontSize = 11;
           this.FontFamily = new FontFamily("Segoe UI");
           // The size info is stored before RenderPrintPage runs, and OnRender reads it later.
           RptPageSizeInfo = pageSizeInfo;
           RenderPrintPage();
        }


        private ReportPageSizeInfo RptPageSizeInfo { get; set; }

        protected override void OnRender(DrawingContext dc)
        {
            // The background is drawn over the base rendering, and the watermark over the
            // background.
            base.OnRender(dc);

            // background color

            if (RptPageSizeInfo.PageBackground != null)
            {
                dc.DrawRectangle(RptPageSizeInfo.PageBackground, new Pen(), new Rect(0, 0, ActualWidth, ActualHeight));
            }
            

            // watermark
            if (RptPageSizeInfo != null && RptPageSizeInfo.Watermark != null)
            {
                RFWatermark watermark = RptPageSizeInfo.Watermark;
                if (watermark is RFTextWatermark)
                {
                    RFTextWatermark textWatermark = watermark as RFTextWatermark;
                    if (textWatermark.IsDiagonal)
                    {
                        // Rotation is 45 degrees counter-clockwise about the page centre and is
                        // undone by the Pop after the text is drawn.
                        dc.PushTransform(new RotateTransform(-45, this.ActualWidth / 2, ActualHeight / 2));
                    }

                    // TextColor must be a SolidColorBrush; only its colour is copied, into a new
                    // brush carrying the watermark opacity.
                    var brush = new SolidColorBrush((textWatermark.TextColor as SolidColorBrush).Color)
                    {
                        Opacity = textWatermark.Opacity
                    };

                 


                    FormattedText formattedText = new FormattedText(textWatermark.Text, System.Globalization.CultureInfo.CurrentUICulture,
                                                            FlowDirection.LeftToRight, new Typeface(textWatermark.FontFamily, FontStyles.Normal, FontWeights.Bold, FontStretches.Normal),
                                                            textWatermark.FontSize, brush, VisualTreeHelper.GetDpi(this).PixelsPerDip);

                    // Text is centred by subtracting half its measured size from the page centre;
                    // a page 800 wide with text 200 wide gives x 300.
                    dc.DrawText(formattedText, new Point(ActualWidth / 2 - formattedText.Width / 2, ActualHeight / 2 - formattedText.Height / 2));

                    if (textWatermark.IsDiagonal)
                    {
                        dc.Pop();
                    }
                }
                else if (watermark is RFPictureWatermark)
                {
                    // type conversion for using Image property.
                    RFPictureWatermark picWatermark = watermark as RFPictureWatermark;

                    // Push the opacity.
                    dc.PushOpacity(picWatermark.Opacity);
                    // The picture is stretched to fill the whole page rectangle, whatever its own
                    // aspect ratio.
                    dc.DrawImage(picWatermark.Image, new Rect(0, 0, ActualWidth, ActualHeight));

                    // Pop the opacity to restore the drawing context background opacity to 100%.
                    dc.Pop();
                }
            }
        }
    }
}
