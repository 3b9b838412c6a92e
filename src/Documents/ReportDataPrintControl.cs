/*
 * Draws a WPF Drawing inside the outline of a geometry. OnRender clips to Data and applies
 * FillTransform, when set, to the drawing only. It then draws TargetDrawing and pops both in
 * reverse order. The other dependency properties store horizontal and vertical spacing values and
 * a spacing mode that callers can set or bind.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace VALNEVIK.Huxley.RF.Reports.Documents
{
    public class ReportDataPrintControl : Control
    {
        /// <summary>
        /// Each property is registered without metadata. Its default is therefore the type's
        /// default: null for Geometry, Drawing and Transform, zero for the doubles and the zero
        /// value of the enum. Changing any of them does not by itself request a new render.
        /// </summary>
        public static DependencyProperty DataProperty = DependencyProperty.Register("Data",
                                                                            typeof(Geometry),
                                                                            typeof(ReportDataPrintControl));

        public static DependencyProperty HorizontalSpacingProperty = DependencyProperty.Register("HorizontalSpacing",
                                                                                    typeof(double),
                                                                                    typeof(ReportDataPrintControl));

        public static DependencyProperty VerticalSpacingProperty = DependencyProperty.Register("VerticalSpacing",
                                                                                    typeof(double),
                                                                                    typeof(ReportDataPrintControl));

        public static DependencyProperty TargetDrawingProperty = DependencyProperty.Register("TargetDrawing",
                                                                                    typeof(Drawing),
                                                                                    typeof(ReportDataPrintControl));

        public static DependencyProperty FillTransformProperty = DependencyProperty.Register("FillTransform",
                                                                                    typeof(Transform),
                                                                                    typeof(ReportDataPrintControl));

        public static DependencyProperty ReportDataPrintSpacingModeProperty = DependencyProperty.Register("ReportDataPrintSpacingMode",
                                                                                    typeof(ReportDataPrintSpacingMode),
                                                                                    typeof(ReportDataPrintControl));

        public Geometry Data
        {
            get { return (Geometry)GetValue(DataProperty); }
            set { SetValue(DataProperty, value); }
        }

        public double HorizontalSpacing
        {
            get { return (double)GetValue(HorizontalSpacingProperty); }
            set { SetValue(HorizontalSpacingProperty, value); }
        }

        public double VerticalSpacing
        {
            get { return (double)GetValue(VerticalSpacingProperty); }
            set { SetValue(VerticalSpacingProperty, value); }
        }

        public Drawing TargetDrawing
        {
            get { return (Drawing)GetValue(TargetDrawingProperty); }
            set { SetValue(TargetDrawingProperty, value); }
        }

        public Transform FillTransform
        {
            get { return (Transform)GetValue(FillTransformProperty); }
            set { SetValue(FillTransformProperty, value); }
        }

        public ReportDataPrintSpacingMode ReportDataPrintSpacingMode
        {
            get { return (ReportDataPrintSpacingMode)GetValue(ReportDataPrintSpacingModeProperty); }
            set { SetValue(ReportDataPrintSpacingModeProperty, value); }
        }

        /// <summary>
        /// Nothing is drawn when either TargetDrawing or Data is null, and then nothing is pushed,
        /// so no pop is owed.
        /// </summary>
        protected override void OnRender(DrawingContext drawingContext)
        {
            if (TargetDrawing == null || Data == null) return;
            // The clip is pushed before the transform, so the geometry applies in the control's
            // own coordinates while only the drawing is moved or scaled.
            drawingContext.PushClip(Data);
            
            var bounds = Data.Bounds;

            if (FillTransform != null && FillTransform.Inverse != null)
            {
                FillTransform.Inverse.TransformBounds(bounds);
            }

            if (FillTransform != null) drawingContext.PushTransform(FillTransform);

            drawingContext.DrawDrawing(TargetDrawing);

            // The transform test is repeated here so pushes and pops stay paired: one pop for the
            // transform when it was pushed, then one for the clip.
            if (FillTransform != null) drawingContext.Pop();
            drawingContext.Pop();
        }
    }
}
