// Stand-in for the host's ribbon dialog components (VALNEVIK.Huxley.RF.Core.Presentation.Controls.RibbonComponents.Base/.Dialogs).
using System.ComponentModel;
using System.Windows;
using System.Windows.Media;
using VALNEVIK.Huxley.RF.API.Core.Services;

namespace VALNEVIK.Huxley.RF.Core.Presentation.Controls.RibbonComponents.Base
{
    /// <summary>Dialog window opened from the report ribbon.</summary>
    public class RFRibbonDialogWindow : Window
    {
        private bool _isClosingByCode;

        public RFRibbonDialogWindow()
        {
        }

        public RFRibbonDialogWindow(IRFCommandService commandService)
        {
        }

        /// <summary>Closes the window from its own buttons; any other closing counts as the close button.</summary>
        public new void Close()
        {
            _isClosingByCode = true;
            base.Close();
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            base.OnClosing(e);
            if (!_isClosingByCode)
            {
                OnClosingByX(e);
            }
        }

        /// <summary>Called when the user closes the window with the close button.</summary>
        protected virtual void OnClosingByX(CancelEventArgs e)
        {
        }
    }
}

namespace VALNEVIK.Huxley.RF.Core.Presentation.Controls.RibbonComponents.Dialogs
{
    /// <summary>Watermark printed on report pages.</summary>
    public class RFWatermark
    {
        public double Opacity { get; set; }
    }

    /// <summary>Text watermark.</summary>
    public class RFTextWatermark : RFWatermark
    {
        public string Text { get; set; }

        public FontFamily FontFamily { get; set; }

        public double FontSize { get; set; }

        public Brush TextColor { get; set; }

        public bool IsDiagonal { get; set; }
    }

    /// <summary>Picture watermark.</summary>
    public class RFPictureWatermark : RFWatermark
    {
        public ImageSource Image { get; set; }
    }
}

namespace VALNEVIK.Huxley.RF.Core.Presentation.Controls.RibbonComponents
{
    using System.Collections.Generic;

    /// <summary>A named page margin the user can choose.</summary>
    public class RFPageMargin
    {
        public PageMarginName Name { get; set; }

        public Thickness Value { get; set; }
    }

    /// <summary>Page sizes and margins offered by the page setup.</summary>
    public static class RFPageInfoFactory
    {
        /// <summary>The margins the host offers; the stand-in has none.</summary>
        public static IEnumerable<RFPageMargin> GetPageMargins()
        {
            return new List<RFPageMargin>();
        }
    }
}
