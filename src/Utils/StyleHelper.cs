/*
 * Loads WPF styles from the ReportViewResources.xaml resource dictionary and applies the per-level
 * group border styles to DataGrid rows, print-preview Borders and the Border factories of group
 * header and footer templates. Style keys come from filling a level number into
 * Style_ReportGroupLevelBorder. A Top or Bottom extra style keeps one horizontal edge of
 * BorderThickness or Padding and zeroes the other. The resource dictionary and the setter cache
 * belong to one instance, and Instance builds a new instance on each access, so neither is shared
 * across calls made through it.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using VALNEVIK.Huxley.RF.API.Reports.Views;
using VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents;
using VALNEVIK.Huxley.Utilities;
using VALNEVIK.Huxley.Utilities.Collections;

namespace VALNEVIK.Huxley.RF.Reports.Utils
{
    internal class StyleHelper
    {
        #region Variables

        /// <summary>
        /// Caches the flattened setters of each style key after GetSetters first finds it; keys
        /// whose style is missing are not stored, so they are looked up again on every call.
        /// </summary>
        private readonly Dictionary<string, DictionaryEx> _allStyles = new Dictionary<string, DictionaryEx>();
        /// <summary>
        /// The level number fills {0}, for example level 2 gives "ReportGroupLevel2BorderStyle".
        /// </summary>
        public const string Style_ReportGroupLevelBorder = "ReportGroupLevel{0}BorderStyle";
        private const string Style_ReportGroupGap = "ReportGroupGapStyle";

        #endregion

        #region Constructor - Singleton

        public StyleHelper()
        {
        }

        private ResourceDictionary _resxDict;
        /// <summary>
        /// The dictionary is built on first access from the URI that GetUri gives for the XAML
        /// path, then reused for the rest of this instance's life.
        /// </summary>
        private ResourceDictionary ResxDict
        {
            get
            {
                var resxDict = _resxDict;
                if (resxDict == null)
                {
                    ResourceDictionary rd = new ResourceDictionary();
                    rd.Source = GetType().GetUri("Views/Styles/ReportViewResources.xaml");
                    resxDict = _resxDict = rd;
                }
                return resxDict;
            }
        }
        /// <summary>
        /// Returns null both when the key has no entry and when the entry is something other than a
        /// Style.
        /// </summary>
        public Style GetStyle(string name)
        {
            var s = ResxDict[name];
            if (s != null && s is Style)
            {
                return s as Style;
            }
            return null;
        }
        /// <summary>
        /// Maps each setter's property name to its value; when two setters share a property name,
        /// the later one wins. The returned dictionary is the cached object itself.
        /// </summary>
        public DictionaryEx GetSetters(string styleKey)
        {
            if (_allStyles.ContainsKey(styleKey))
            {
                return _allStyles[styleKey];
            }

            Style style = GetStyle(styleKey);
            if (style == null)
            {
                return null;
            }

            DictionaryEx d = new DictionaryEx();
            foreach (Setter setter in style.Setters)
            {
                d[setter.Property.Name] = setter.Value;
            }

            _allStyles.Add(styleKey, d);
            return d;
        }

        /// <summary>
        /// Passing None makes the level's style apply to the row unchanged.
        /// </summary>
        public void DrawSubTotalLine(DataGridRow dataGridRow, int level)
        {
            DrawSubTotalLine(dataGridRow, level, CustomBorderExStyles.None);
        }

        /// <summary>
        /// Extension of the existing DrawSubTotalLine Routine With the inclusion of the CustomBorderExStyles Enum to allow for Borderless Styles.
        /// </summary>
        /// <param name="dataGridRow"></param>
        /// <param name="level"></param>
        public void DrawSubTotalLine(DataGridRow dataGridRow, int level, CustomBorderExStyles exStyle)
        {
            // Unknown levels have no style, and the row then keeps its current style.
            var key = string.Format(Style_ReportGroupLevelBorder, level);

            Style baseStyle = GetStyle(key);
            if (baseStyle == null)
            {
                return;
            }

            // Without an extra style the shared resource Style is assigned directly, with no copy.
            if (exStyle == CustomBorderExStyles.None)
            {
                dataGridRow.Style = baseStyle;
                return;
            }

            // This is because Styles cannot be Edited, thus need to clone them.
            var modifiedStyle = new Style(baseStyle.TargetType, baseStyle);
            // Only BorderThickness and Padding setters are added to the derived style, with one
            // edge trimmed; every other setter reaches the row through the BasedOn link set by the
            // constructor. These setter values must be Thickness instances, or the cast throws
            // InvalidCastException.
            foreach (Setter setter in baseStyle.Setters)
            {
                string name = setter.Property.Name;
                if (name == Control.BorderThicknessProperty.Name || name == Control.PaddingProperty.Name)
                {
                    Thickness val = (Thickness) setter.Value;
                    val = CustomBorderExStylesHandler(exStyle, val);
                    Setter setter1 = new Setter(setter.Property, val, setter.TargetName);
                    modifiedStyle.Setters.Add(setter1);
                }
            }
            // When the base style sets neither property, the derived style would add nothing, so
            // the base style is used instead.
            dataGridRow.Style = modifiedStyle.Setters.Count == 0 ? baseStyle : modifiedStyle;
        }

        /// <summary>
        /// When the gap style is missing, the row's style is left unchanged.
        /// </summary>
        public void InsertGroupGap(DataGridRow dataGridRow)
        {
            Style style = GetStyle(Style_ReportGroupGap);
            if (style == null)
            {
                return;
            }

            dataGridRow.Style = style;
        }

        /// <summary>
        /// Copies only BorderThickness, Padding and BorderBrush from the level style onto the
        /// Border, skipping setters with null values. Unlike DrawSubTotalLine, no edge trimming is
        /// applied here.
        /// </summary>
        public void DrawSubTotalBorderLineToPrintPreview(Border dataItemBorder, int level)
        {
            var key = string.Format(Style_ReportGroupLevelBorder, level);
            Style style = GetStyle(key);
            if (style == null)
            {
                return;
            }

            foreach (Setter setter in style.Setters)
            {
                DependencyProperty property = setter.Property;
                if (setter.Value != null)
                {
                    if (property == Control.BorderThicknessProperty)
                    {
                        dataItemBorder.SetValue(Border.BorderThicknessProperty, (Thickness)setter.Value);
                    }
                    if (property == Control.PaddingProperty)
                    {
                        dataItemBorder.SetValue(Border.PaddingProperty, (Thickness)setter.Value);
                    }
                    if (property == Control.BorderBrushProperty)
                    {
                        dataItemBorder.SetValue(Border.BorderBrushProperty, setter.Value);
                    }
                }
            }
        }

        /// <summary>
        /// Takes the group level and the extra style from the enum member's name. The sixth
        /// character is the level, so only single-digit levels are possible. The text after it, if
        /// any, is the suffix. A name shorter than six characters would make Substring throw
        /// ArgumentOutOfRangeException.
        /// </summary>
        public void ApplyCustomBordersStyle(GroupHeader groupHeader, FrameworkElementFactory frameworkElementFactory)
        {
            // Only Alter Settings for Controls that are of type Border.
            if (!frameworkElementFactory.Type.Equals(typeof(Border)))
            {
                return;
            }

            if (groupHeader.CustomBorderStyle == CustomBorderStyles.None)
            {
                return;
            }

            var borderlevel = groupHeader.CustomBorderStyle.ToString();

            // Obtain the Level of the Group Header.
            var lvl = borderlevel.Substring(5, 1);

            // Obtain if there is any special style.
            string ex = null;
            if (borderlevel.Length > 6)
            {
                ex = borderlevel.Substring(6);
            }

            // Work out the Enum Value for the Special Border style, if any.
            CustomBorderExStyles exStyle = CustomBorderExStyles.None;
            // Only the exact suffixes "Top" and "Bottom" pick an extra style. No suffix (null) or
            // any other text falls to None.
            switch (ex)
            {
                case "Top":
                    exStyle = CustomBorderExStyles.Top;
                    break;
                case "Bottom":
                    exStyle = CustomBorderExStyles.Bottom;
                    break;
                default:
                    exStyle = CustomBorderExStyles.None;
                    break;
            }

            var key = string.Format(Style_ReportGroupLevelBorder, lvl);
            // Instance creates a fresh helper, so this lookup loads the resource dictionary again
            // and ignores anything this instance has cached.
            DictionaryEx d = Instance.GetSetters(key);
            if (d == null)
            {
                return;
            }

            // Matches by property name and passes only four properties to the factory. Thickness
            // and Padding are trimmed by the extra style, while brush and Margin are copied as
            // they are. Names that don't match are ignored.
            foreach (string propertyName in d.Keys)
            {
                object value = d[propertyName];

                if (propertyName == Border.BorderThicknessProperty.Name)
                {
                    Thickness val = (Thickness) value;
                    val = CustomBorderExStylesHandler(exStyle, val);
                    frameworkElementFactory.SetValue(Border.BorderThicknessProperty, val);
                }
                else if (propertyName == Border.BorderBrushProperty.Name)
                {
                    frameworkElementFactory.SetValue(Border.BorderBrushProperty, value);
                }
                else if (propertyName == FrameworkElement.MarginProperty.Name)
                {
                    frameworkElementFactory.SetValue(FrameworkElement.MarginProperty, value);
                }
                else if (propertyName == Border.PaddingProperty.Name)
                {
                    Thickness val = (Thickness) value;
                    val = CustomBorderExStylesHandler(exStyle, val);
                    frameworkElementFactory.SetValue(Border.PaddingProperty, val);
                }
            }
        }

        /// <summary>
        /// Same steps as the GroupHeader overload, driven by the footer's CustomBorderStyle.
        /// </summary>
        public void ApplyCustomBordersStyle(GroupFooter groupFooter, FrameworkElementFactory frameworkElementFactory)
        {
            // Only Alter Settings for Controls that are of type Border.
            if (!frameworkElementFactory.Type.Equals(typeof(Border)))
            {
                return;
            }

            if (groupFooter.CustomBorderStyle == CustomBorderStyles.None)
            {
                return;
            }

            var borderlevel = groupFooter.CustomBorderStyle.ToString();

            // Obtain the Level of the Group Footer.
            var lvl = borderlevel.Substring(5, 1);

            // Obtain if there is any special style.
            string ex = null;
            if (borderlevel.Length > 6)
            {
                ex = borderlevel.Substring(6);
            }

            // Work out the Enum Value for the Special Border style, if any.
            CustomBorderExStyles exStyle = CustomBorderExStyles.None;
            switch (ex)
            {
                case "Top":
                    exStyle = CustomBorderExStyles.Top;
                    break;
                case "Bottom":
                    exStyle = CustomBorderExStyles.Bottom;
                    break;
                default:
                    exStyle = CustomBorderExStyles.None;
                    break;
            }

            var key = string.Format(Style_ReportGroupLevelBorder, lvl);
            DictionaryEx d = Instance.GetSetters(key);
            if (d == null)
            {
                return;
            }

            foreach (string propertyName in d.Keys)
            {
                object value = d[propertyName];

                if (propertyName == Border.BorderThicknessProperty.Name)
                {
                    Thickness val = (Thickness)value;
                    val = CustomBorderExStylesHandler(exStyle, val);
                    frameworkElementFactory.SetValue(Border.BorderThicknessProperty, val);
                }
                else if (propertyName == Border.BorderBrushProperty.Name)
                {
                    frameworkElementFactory.SetValue(Border.BorderBrushProperty, value);
                }
                else if (propertyName == FrameworkElement.MarginProperty.Name)
                {
                    frameworkElementFactory.SetValue(FrameworkElement.MarginProperty, value);
                }
                else if (propertyName == Border.PaddingProperty.Name)
                {
                    Thickness val = (Thickness)value;
                    val = CustomBorderExStylesHandler(exStyle, val);
                    frameworkElementFactory.SetValue(Border.PaddingProperty, val);
                }
            }
        }

        /// <summary>
        /// Thickness is a struct, so newVal is a copy and the caller's value is untouched. For
        /// example, (1,2,1,2) with Top becomes (1,2,1,0), which keeps the top edge and drops the
        /// bottom one.
        /// </summary>
        private static Thickness CustomBorderExStylesHandler(CustomBorderExStyles flag, Thickness val)
        {
            Thickness newVal = val;
            if (flag == CustomBorderExStyles.None)
            {
                return newVal;
            }

            // This limits the width of the border by setting its Max depth to 0.
            switch (flag)
            {
                case CustomBorderExStyles.Top:
                    newVal.Bottom = 0;
                    break;
                case CustomBorderExStyles.Bottom:
                    newVal.Top = 0;
                    break;
                default:
                    break;
            }

            return newVal;
        }

        /// <summary>
        /// Each access returns a separate helper with an empty setter cache and a resource
        /// dictionary that has not yet been loaded.
        /// </summary>
        public static StyleHelper Instance
        {
            get
            {
                // No longer for Thread Safety this is so the Styles are always new.
                return new StyleHelper();
            }
        }

        #endregion
    }
}
