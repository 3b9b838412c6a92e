/*
 * Shared layout constants for filter views, plus a small holder that pairs a custom-list index
 * with the label and list control it fills. FilterViewHelper.LoadCustomLists reads ListIndex from
 * each CustomListBind to find the list, then writes into its LabelControl and ComboBoxControl.
 */
using System.Windows;
using VALNEVIK.Huxley.RF.Core.Presentation.Controls;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews
{
    /// <summary>
    /// Values are set only by the constructor; the private setters keep them fixed afterwards.
    /// </summary>
    public class CustomListBind
    {
        /// <summary>
        /// LabelControl may be null, and BindControl then fills only the items control;
        /// ComboBoxControl is typed as any ItemsControl, not only a combo box.
        /// </summary>
        public CustomListBind(int listIndex, RFTextBlock labelControl, System.Windows.Controls.ItemsControl comboBoxControl)
        {
            this.ListIndex = listIndex;
            this.LabelControl = labelControl;
            this.ComboBoxControl = comboBoxControl;
        }

        public int ListIndex { get; private set; }

        public RFTextBlock LabelControl { get; private set; }

        public System.Windows.Controls.ItemsControl ComboBoxControl { get; private set; }
    }
    
    public static class DefaultFilterProperties
    {

        /// <summary>
        /// The GridLength(double) constructor makes absolute pixel widths, here rising from 50 to
        /// 130 across the five first-column variants.
        /// </summary>
        public static readonly GridLength DefaultNarrowFirstColWidth = new GridLength(50);
        public static readonly GridLength DefaultFirstColWidth = new GridLength(82);
        public static readonly GridLength DefaultWideFirstColWidth = new GridLength(95);
        public static readonly GridLength DefaultWiderFirstColWidth = new GridLength(122);
        public static readonly GridLength DefaultWidestFirstColWidth = new GridLength(130);

        public static readonly GridLength DefaultLabelColWidth = new GridLength(25);

        /// <summary>
        /// These label-length limits rise from 12 to 15 to 21.
        /// </summary>
        public static readonly int MaxLabelLengthForNarrowColumnWidth = 12;
        public static readonly int MaxLabelLengthForNormalColumnWidth = 15;
        public static readonly int MaxLabelLengthForWideColumnWidth = 21;

        public static readonly GridLength DefaultRowHeight = new GridLength(32);

        public static readonly int DefaultComboGridSpan = 3;

        /// <summary>
        /// Thickness order is left, top, right, bottom, so this gives 2 units of side spacing and
        /// none vertically.
        /// </summary>
        public static readonly Thickness DefaultMargin = new Thickness(2,0,2,0);
        /// <summary>
        /// The negative left value pulls the control 7 units to the left, past the edge of its
        /// cell.
        /// </summary>
        public static readonly Thickness DefaultFluentControlMargin = new Thickness(-7,0,2,0);


        public static readonly double DefaultDateWidth = 100;
        public static readonly double DefaultComboWidth = 130;
        public static readonly double DefaultWideComboWidth = 170;
        public static readonly double DefaultContolHeight = 22;
    }
}
