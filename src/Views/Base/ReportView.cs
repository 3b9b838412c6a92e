using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents;
using VALNEVIK.Huxley.RF.Core.Presentation.Controls;
using System.Reflection;
using VALNEVIK.Huxley.RF.Core.Presentation.Views;
using System.Windows.Data;
using System.Windows.Controls;
using System.Windows;
using VALNEVIK.Huxley.RF.Core.Presentation.Controls.RibbonComponents;
using VALNEVIK.Huxley.Utilities;
using System.Windows.Media;
using VALNEVIK.Huxley.UI.Utilities;
using VALNEVIK.Huxley.RF.API.Core.Presentation.Components;
using VALNEVIK.Huxley.RF.Reports.Utils;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.API.Reports.Views;
using VALNEVIK.Huxley.RF.API.Core.Commands;
using VALNEVIK.Huxley.RF.API.Core.Views;
using VALNEVIK.Huxley.Utilities.Base;
using VALNEVIK.Huxley.RF.Core.Presentation.Services;
using System.Windows.Controls.Primitives;
using VALNEVIK.Huxley.RF.Utilities;
using System.Windows.Input;
using System.Windows.Documents;
using VALNEVIK.Huxley.RF.API.Core.Dispose;
using VALNEVIK.Huxley.RF.API.Reports;
using VALNEVIK.Huxley.RF.Resources.Utilities;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Accounts;
using VALNEVIK.Huxley.API.Enums;
using VALNEVIK.Huxley.RF.Reports.Documents.Export;
using VALNEVIK.Huxley.RF.Core.Services;

namespace VALNEVIK.Huxley.RF.Reports.Views.Base
{
	/// <summary>
	/// This base view contains the basics for report, with only a list control for data template
	/// </summary>
	[Serializable]
	public class ReportView : RFViewBase, IReportView
	{
        protected override void OnInsertFieldsCommandExecuted(RFCommandExecutedEventArgs e)
        {
            // The base handler runs first. The dialog's owner is the window that hosts this view,
            // and ShowDialog blocks until the user closes the dialog.
            base.OnInsertFieldsCommandExecuted(e);
            var dialog = new ReportInsertFieldsDialog(this, CommandService);
            var window = Window.GetWindow(this);
            dialog.Owner = window;
            dialog.ShowDialog();
        }

        protected override void OnImageInserting(RFImage image)
        {
            // Inserted images always go into the header area, never into the body or the footer.
            this.HeaderItems.Add(image);
        }

        protected override void OnCommandServiceCommandExecuted(object sender, RFCommandExecutedEventArgs e)
        {
            // Only two ribbon commands are handled here, after the base handler; any other command
            // id falls through unchanged.
            base.OnCommandServiceCommandExecuted(sender, e);
            switch (e.CommandId)
            {
                case RFRibbonCommandName.ShowHideRowShading:
                    ShowHideRowShadingCommandExecuted(e);
                    break;
                case RFRibbonCommandName.FormatPageNumbers:
                    FormatPageNumberCommandExecuted(e);
                    break;
            }
        }

        protected override void CanCommandServiceCommandExecute(object sender, CanExecuteRFCommandEventArgs e)
        {
            // Both report-specific commands are always enabled; for every other id, CanExecute
            // keeps whatever the base handler set.
            base.CanCommandServiceCommandExecute(sender, e);
            switch (e.CommandId)
            {
                case RFRibbonCommandName.ShowHideRowShading:
                    e.CanExecute = true;
                    break;
                case RFRibbonCommandName.FormatPageNumbers:
                    e.CanExecute = true;
                    break;
            }
        }

        private void ShowHideRowShadingCommandExecuted(RFCommandExecutedEventArgs e)
        {
            // A missing parameter leaves the current shading as it is.
            if (e.CommandParameter == null)
            {
                return;
            }
            bool showZebraStripes;
            // TryParse accepts only "true" or "false" in any letter case and leaves false on any
            // other text, so a parameter such as "yes" turns the shading off instead of failing.
            bool.TryParse(e.CommandParameter.ToString(), out showZebraStripes);

            RowsZebraStripeStyle = showZebraStripes ? DataRowsZebraStripeStyle.Alternate : DataRowsZebraStripeStyle.None;
        }

        private void FormatPageNumberCommandExecuted(RFCommandExecutedEventArgs e)
        {
            if (e.CommandParameter != null)
            {
                // Parsing ignores letter case, and Enum.Parse throws ArgumentException on text
                // that names no PageNumberFormat member.
                var pageNumberFormat = (PageNumberFormat)Enum.Parse(typeof(PageNumberFormat), e.CommandParameter.ToString(), true);
                // Selected page number fields take priority. If two are selected, only those two
                // change; if none are selected, every page number field in the report is
                // reformatted.
                var selectedPageNumberFields = SelectionService.SelectedComponents().OfType<RFPageNumber>().ToList();
                if (selectedPageNumberFields.Count > 0)
                {
                    foreach (var pageNumberField in selectedPageNumberFields)
                    {
                        pageNumberField.PageNumberFormat = pageNumberFormat;
                    }
                }
                else
                {
                    // Only the direct Children of each part are searched, so a page number nested
                    // inside another container is not reached here.
                    foreach (var pageNumberField in Parts.Select(part => part.Children.OfType<RFPageNumber>()).SelectMany(allPageNumItems => allPageNumItems))
                    {
                        pageNumberField.PageNumberFormat = pageNumberFormat;
                    }
                }
            }
        }

		/// <summary>
		/// The parameterless constructor builds the view in print mode.
		/// </summary>
		public ReportView() : this(ViewMode.Print) { }

        /// <summary>
        /// Placeholder for the ABN slot in design mode. InitializeComponents replaces it with the
        /// localised caption in angle brackets when that caption is not empty.
        /// </summary>
        private string _textSlotCompanyAbn = "<ABN>";
        /// <summary>
        /// Backing field for CanUserSort. Nothing else in this class reads it; the grid's sort
        /// permission comes from the view mode instead.
        /// </summary>
        private bool _CanUserSort = true;
        /// <summary>
        /// When true, the first load in print mode hooks the mouse handlers that style cells that
        /// can be drilled into.
        /// </summary>
        private bool _isDrilldownCellCheckingEnabled = true;
		public ReportView(ViewMode viewMode)
			: base(viewMode)
		{
			// Inside the designer nothing is built, so the grid, the fields and the handlers all
			// stay null.
			if (DesignerProperties.GetIsInDesignMode(this)) return;
			this.InitializeComponents();

			this.SetReportPageMargin(PageMarginName.Narrow);
            // Must follow InitializeComponents, which creates Period13AsteriskNoteField through
            // AddBaseReportControls.
            this.P13Footnote = Period13AsteriskNoteField;
			// Loaded can fire more than once. OnReportViewLoaded binds and records the columns
			// only the first time, but it reapplies the scrollbar settings and the height binding
			// on every call.
			this.Loaded += (sender, e) =>
			{
		        this.OnReportViewLoaded();
			};
            // These two handlers drive the P13 footnote scan: a data context change arms it and
            // later layout passes run it.
            this.ReportDataListView.DataContextChanged += OnReportDataListViewDataContextChanged;
            this.ReportDataListView.LayoutUpdated += OnReportDataListViewLayoutUpdated;
			// Loads the resources from the XAML file kept next to this type.
			this.Resources.Source = this.GetType().GetUri("Views/Base/ReportView.xaml");
		}

		private void InitializeComponents()
		{
            // The container must exist before ReportDataListView is taken from it and before any
            // grid handler is attached.
            DataListContainer = new ReportDataListContainer();

            // For example, a localised caption "X" gives the slot text "<X>"; an empty or null
            // caption keeps "<ABN>".
            var textSlotCompanyAbn = RFLocalisationUtil.GetRFLocalisedText("Report_Common_ABN_Text");
		    if (!String.IsNullOrEmpty(textSlotCompanyAbn))
		    {
                _textSlotCompanyAbn = "<" + textSlotCompanyAbn + ">";
		    }

			ReportDataListView = DataListContainer.ReportDataList;
            this.ReportDataListView.Name = "ReportDataListView";
			this.ReportDataListView.ReportDrilldown += new ReportDrilldownEventHandler(this.ReportDataListView_ReportDrilldown);
            DataListContainer.Margin = new Thickness(0, 0, 0, 0);
            DataListContainer.VerticalAlignment = VerticalAlignment.Top;
            DataListContainer.HorizontalAlignment = HorizontalAlignment.Stretch;
            // This fixed starting height is replaced on load by a binding that uses
            // CalculateHeight.
            DataListContainer.Height = 400;
			// Workaround for WPF DataGrid bug
            this.ReportDataListView.PreviewMouseWheel += OnReportDataListView_PreviewMouseWheel;
            // Marking bring-into-view requests as handled stops a focused or selected cell from
            // scrolling the enclosing view.
            this.ReportDataListView.RequestBringIntoView += OnReportDataListView_RequestBringIntoView;
            this.BodyItems.Add(DataListContainer);

            // The header and footer fields are created and given their first layout only after the
            // grid is in the body.
            this.AddBaseReportControls();
		}

        public string NoRecordMessageText
        {
            // There is no setter, so this always returns the same fixed English message.
            get { return _noRecordMessageText ?? (_noRecordMessageText = "No data to report using the criteria chosen."); }
        }

        public virtual bool HasData
        {
            get
            {
                // Counts the items in the grid's current view. The property is virtual so derived
                // reports can decide what counts as data.
                return this.ReportDataListView.Items.Count > 0;
            }
        }

		protected override void OnLoaded(RoutedEventArgs e)
		{
			base.OnLoaded(e);
		    // Makes the header the active part when no part has been chosen yet.
		    if (ActiveViewPart == null)
		    {
		        ActiveViewPart = ViewParts.Header;
		    }
		}

        protected void SetReportPageMargin(PageMarginName marginName)
        {
            // Nothing changes when the factory has no preset with this name; SingleOrDefault
            // throws if it has two.
            var pageMargin = RFPageInfoFactory.GetPageMargins().SingleOrDefault(p => p.Name == marginName);
            if (pageMargin != null)
            {
                PageMargin = pageMargin.Value;
                MarginName = pageMargin.Name;
            }
        }

        public void RaiseDataDrillDownEvent(ReportDrilldownEventArgs args)
        {
            // Public entry point that sends a drilldown to the same hook the grid events reach.
            this.OnReportDrilldown(args);
        }

        /// <summary>
        /// Delegate drilldown event from list, these will be forwarded to the derived class
        /// </summary>        
        void ReportDataListView_ReportDrilldown(object sender, ReportDrilldownEventArgs args)
        {
            // Every drilldown reaches OnReportDrilldown first. A group footer drilldown from a
            // TextBlockEx with drilldown enabled is then also sent to OnReportFooterDrilldown,
            // with new arguments that carry the group and that text block as sender.
            OnReportDrilldown(args);
            if (args.DrilldownType == DrilldownType.GroupFooter && args is ReportGroupFooterDrilldownEventArgs)
            {
                var tmpArgs = (args as ReportGroupFooterDrilldownEventArgs);
                if (tmpArgs.Sender is TextBlockEx)
                {
                    var tx = tmpArgs.Sender as TextBlockEx;
                    if (tx.IsDrillDownEnabled)
                    {
                        tmpArgs = new ReportGroupFooterDrilldownEventArgs(tmpArgs.Group, tx);
                        OnReportFooterDrilldown(tmpArgs);
                    }
                }


            }
        }

		/// <summary>
		/// Empty hook for derived reports; it receives every drilldown that comes from the grid or
		/// from RaiseDataDrillDownEvent.
		/// </summary>
		internal virtual void OnReportDrilldown(ReportDrilldownEventArgs drillDownArgs)
		{

		}

        /// <summary>
        /// Empty hook for derived reports; it receives only footer drilldowns whose TextBlockEx has
        /// drilldown enabled.
        /// </summary>
        internal virtual void OnReportFooterDrilldown(ReportGroupFooterDrilldownEventArgs drillDownArgs)
        {

        } 


		protected RFDataViewModel RfDataViewModel
		{
			get
			{
                // Returns null when the data view model is not an RFDataViewModel.
                return this.DataViewModel as RFDataViewModel;
			}
		}

        /// <summary>
        /// Runs on the first load with a workspace model and again whenever the model raises
        /// RebindingNeeded.
        /// </summary>
        private void BindBaseReportControls()
        {
            if (this.WorkspaceViewModel != null)
            {
                // The report title comes from the workspace model's Name.
                this.ReportTitleField.Text = this.WorkspaceViewModel.Name;
            }

			if(this.DataViewModel != null && this.DataViewModel is RFDataViewModel
				//special case as report view model need to inherit from multi base view model
				&& !(this.DataViewModel is NewCompanyAccountListDataViewModel))
			{
				var dataViewModel = this.DataViewModel as RFDataViewModel;
				// A name made only of whitespace counts as missing.
				if (dataViewModel.CompanyName != null && dataViewModel.CompanyName.Trim().Length > 0)
				{
					this.CompanyNameField.Text = dataViewModel.CompanyName;
				}
				else if (DesignerProperties.GetIsInDesignMode(this))
				{
					CompanyNameField.Text = "<Company Name>";
				}
				else
				{
					// Outside the designer, a missing company name takes the field out of the
					// header and sets the property to null, so later code has to check
					// CompanyNameField for null, as UpdateBaseReportControlsLayout does.
					HeaderItems.Remove(CompanyNameField);
					CompanyNameField = null;
				}

                SetBaseReportControlsText();
			}

            // The derived report's own fields are set before the layout pass, so their text is
            // included when heights are computed.
            SetBaseReportFields();
            UpdateBaseReportControlsLayout();
        }

        private string _abnCaption;
        private string _noRecordMessageText;
        private bool _hasLoaded;

        private string ABNCaption
        {
            // The localised caption is fetched once and cached; a null result is fetched again on
            // the next read.
            get { return _abnCaption ?? (_abnCaption = RFLocalisationUtil.GetRFLocalisedText("Report_Common_ABN_Text")); }
        }

        private void SetBaseReportControlsText()
        {
            // All three values stay null when the data view model is not an RFDataViewModel.
            string address = null;
            string abn = null;
            string email = null;

            var data = RfDataViewModel;
            if (data != null)
            {
                address = data.CompanyAddress;
                abn = data.CompanyABN;
                email = data.CompanyEmail;
            }
            // In design mode, blank values are replaced by slot placeholders so the header still
            // shows where each field goes.
            if (this.Mode == ViewMode.Design)
            {
                if (address.IsBlank())
                {
                    address = TextSlotCompanyAddress;
                }
                if (abn.IsBlank())
                {
                    abn = _textSlotCompanyAbn;
                }
                if (email.IsBlank())
                {
                    email = TextSlotCompanyEmail;
                }
            }

            if (address != null && !(address.IsBlank()))
            {
                // The address is trimmed, split on NewLine with empty entries dropped, and joined
                // again. For example, "Line1" + NewLine + NewLine + "Line2" + NewLine becomes
                // "Line1" + NewLine + "Line2".
                var addrArr = address.Trim().Split(new[] { System.Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);
                address = null;

                //fix for wrongly calculated  content height when there to add extra empty line
                foreach (var lin in addrArr)
                {
                    if (address != null)
                        address += Environment.NewLine;
                    address += lin;
                }
                //end fix

                CompanyAddressField.Text = address;

                // Resizes the font so the address fits the field's height, letting it wrap and
                // grow or shrink as needed.
                CompanyAddressField.ScaleFontSizeToFitHeight(RFTextBlock.ScalingModes.WrapHeightIncreaseDecrease);

            }
            else
            {
                CompanyAddressField.Text = null;
            }

            // The ABN is shown only when both the value and the caption are not blank, in the form
            // "caption: value". For example, caption "X" and value "123" give "X: 123"; otherwise
            // the field is collapsed.
            var isABNVisible = false;
                if (!(abn.IsBlank()))
                {
                    var abnCaption = this.ABNCaption;
                    if (!(abnCaption.IsBlank()))
                    {
                        isABNVisible = true;
                        abn = String.Format("{0}: {1}", abnCaption, abn);
                    }
                }
            if (isABNVisible)
            {
                this.CompanyABNField.Text = abn;
            }
            else
            {
                this.CompanyABNField.Visibility = Visibility.Collapsed;
            }


            if (!(email.IsBlank()))
            {
                // A non-blank email gets the "Email: " prefix; a blank value is written to the
                // field unchanged.
                email = String.Format("Email: {0}", email);
            }
            this.CompanyEmailField.Text = email;


        }

        private void SetFilterDisplayString()
        {
            if (this.ReportFilterStringField != null)
            {
                // The cast throws if the data view model is not an IReportDataViewModel. An empty
                // filter string clears the field instead of showing "Filters: ".
                var filterList = ((IReportDataViewModel)this.DataViewModel).FilterDisplayString;
                this.ReportFilterStringField.Text = !String.IsNullOrEmpty(filterList) ? string.Format("Filters: {0}", filterList) : string.Empty;
            }
        }

        /// <summary>
        /// Stacks the header and footer fields vertically. Each field's Height is its line count
        /// times its font size plus padding, and its top Margin is the running offset nextDockedY.
        /// Nothing is laid out when the report loads as a custom report.
        /// </summary>
        protected virtual void UpdateBaseReportControlsLayout()
        {
            if (this.LoasAsCustomReport)
            {
                return;
            }
            //right top corner items
            var nextDockedY = 10.0;
            if (ReportDateField != null)
            {
                // Example: a date with two lines at font size 12 gets height 26 and top margin 10,
                // which moves nextDockedY to 36.
                var arr = ReportDateField.Text.Split(new[] { System.Environment.NewLine }, System.StringSplitOptions.RemoveEmptyEntries);
                if (arr.Any())
                {
                    var fontSize = ReportDateField.FontSize;
                    ReportDateField.Height = (fontSize * arr.Length) + 2;
                }
                else
                {
                    ReportDateField.Height = 20; //this is the min height of date text field
                }
                ReportDateField.Margin = new Thickness(0, nextDockedY, 0, 0);
                nextDockedY += ReportDateField.Height;
            }


            if (this.ReportTitleField != null)
            {

                var titleArr = this.ReportTitleField.Text.Split(new[] { System.Environment.NewLine }, System.StringSplitOptions.RemoveEmptyEntries);
                if (titleArr.Any())
                {
                    var fontSize = this.ReportTitleField.FontSize;
                    // Continuing the example, a one-line title at font size 20 gets height 22 and
                    // top margin 36 + 20 = 56, and nextDockedY becomes 36 + 22 + 25 = 83.
                    ReportTitleField.Height = (fontSize * titleArr.Length) + 2;
                }
                else
                {
                    ReportTitleField.Height = 25; //this is the min height of report title
                }
                ReportTitleField.Margin = new Thickness(0, nextDockedY + 20, 0, 0);
                nextDockedY += ReportTitleField.Height + 25;
            }
            // A collapsed date range adds no height, so the filter line moves up into its place.
            if (ReportDateRangeField != null && ReportDateRangeField.Visibility == Visibility.Visible)
            {
                var arr = ReportDateRangeField.Text.Split(new[] { System.Environment.NewLine }, System.StringSplitOptions.RemoveEmptyEntries);
                if (arr.Any())
                {
                    var fontSize = ReportDateRangeField.FontSize;
                    ReportDateRangeField.Height = (fontSize * arr.Length) + 2;
                }
                else
                {
                    ReportDateRangeField.Height = 20; //this is the min height of date text field
                }
                ReportDateRangeField.Margin = new Thickness(0, nextDockedY, 0, 0);
                nextDockedY += ReportDateRangeField.Height;
            }

            if (ReportFilterStringField != null)
            {
                var arr = ReportFilterStringField.Text.Split(new[] { System.Environment.NewLine }, System.StringSplitOptions.RemoveEmptyEntries);
                if (arr.Any())
                {
                    var fontSize = ReportFilterStringField.FontSize;
                    ReportFilterStringField.Height = (fontSize * arr.Length) + 2;
                }
                else
                {
                    ReportFilterStringField.Height = 20; //this is the min height of the text field
                }
                // The filter line is the last field in the right-hand column, so nextDockedY is
                // not advanced after it.
                ReportFilterStringField.Margin = new Thickness(0, nextDockedY + 3, 0, 0);
            }

            //below item for left corner
            nextDockedY = 10;
            // Left-hand fields are placed only while their Margin is still zero. The first call
            // from AddBaseReportControls gives them non-zero margins, so later calls leave their
            // positions alone, while the right-hand column and the footer are placed again on
            // every call.
            if (CompanyNameField != null && CompanyNameField.Margin == new Thickness(0))
            {
                var arr = CompanyNameField.Text.Split(new[] { System.Environment.NewLine }, System.StringSplitOptions.RemoveEmptyEntries);
                if (arr.Any())
                {
                    var fontSize = CompanyNameField.FontSize;
                    CompanyNameField.Height = (fontSize * arr.Length) + 2;
                }
                else
                {
                    CompanyNameField.Height = 20; //this is the min height of the text field
                }
                CompanyNameField.Margin = new Thickness(0, nextDockedY, 10, 0);
                nextDockedY += CompanyNameField.Height;
            }

            if (CompanyAddressField.Margin == new Thickness(0))
            {
                var addrArr = CompanyAddressField.Text.Split(new[] { System.Environment.NewLine }, System.StringSplitOptions.RemoveEmptyEntries);
                if (addrArr.Any())
                {
                    // The address keeps the height produced by font scaling, and that height is
                    // what moves nextDockedY on.
                    CompanyAddressField.ScaleFontSizeToFitHeight(RFTextBlock.ScalingModes.WrapHeightIncreaseDecrease);
                }
                CompanyAddressField.Margin = new Thickness(0, nextDockedY + 3, 10, 0);
                nextDockedY += CompanyAddressField.Height; 
            }


            if (CompanyABNField.Margin == new Thickness(0))
            {
                var arr = CompanyABNField.Text.Split(new[] { System.Environment.NewLine }, System.StringSplitOptions.RemoveEmptyEntries);
                if (arr.Any())
                {
                    var fontSize = CompanyABNField.FontSize;
                    CompanyABNField.Height = (fontSize * arr.Length) + 5;
                }
                else
                {
                    CompanyABNField.Height = 20; //this is the min height of the text field
                }
                CompanyABNField.Margin = new Thickness(0, nextDockedY + 9, 10, 0);
                nextDockedY += CompanyABNField.Height;
            }
            if(CompanyEmailField.Margin == new Thickness(0))
            {
                var arr = CompanyEmailField.Text.Split(new[] { System.Environment.NewLine }, System.StringSplitOptions.RemoveEmptyEntries);
                if (arr.Any())
                {
                    var fontSize = CompanyEmailField.FontSize;
                    CompanyEmailField.Height = (fontSize * arr.Length) + 5;
                }
                else
                {
                    CompanyEmailField.Height = 20; //this is the min height of the text field
                }
                CompanyEmailField.Margin = new Thickness(0, nextDockedY + 8, 10, 0);
            }



            //at footer
            nextDockedY = 10;
            // The footer notes and the page number are stacked from offset 10, each with 5 units
            // of padding, a minimum height of 20 and a gap of 10 above it.
            AdjustHeight(Period13NoteTextField, 5, 20, 10, 0, ref nextDockedY);
            AdjustHeight(Period13AsteriskNoteField, 5, 20, 10, 0, ref nextDockedY);
            AdjustHeight(PageNumberField, 5, 20, 10, 0, ref nextDockedY);
            
        }

        /// <summary>
        /// Shared sizing step. Example: text "Page 1" at font size 10 with adjust01 = 5 gets height
        /// 15 and top margin heightAccumulator + adjust03, and the accumulator then grows by 15 +
        /// adjust04. A null block is skipped and leaves the accumulator unchanged.
        /// </summary>
        private static void AdjustHeight(RFTextBlock textBlock, int adjust01, int adjust02, int adjust03, int adjust04, ref double heightAccumulator)
        {
            if (textBlock == null)
            {
                return;
            }
            
            var arr = textBlock.Text.Split(new[] { System.Environment.NewLine }, System.StringSplitOptions.RemoveEmptyEntries);
            if (arr.Any())
            {
                var fontSize = textBlock.FontSize;
                textBlock.Height = (fontSize * arr.Length) + adjust01;
            }
            else
            {
                textBlock.Height = adjust02; //this is the min height of the text field
            }
            textBlock.Margin = new Thickness(0, heightAccumulator + adjust03, 0, 0);
            heightAccumulator += textBlock.Height + adjust04;
        }


        /// <summary>
        /// Each field is tagged with an RFControlId constant that SetBaseFields uses to find it
        /// again after the header items are replaced. The company, date, title, date range, filter
        /// and page number fields have CanDelete set to false; the two period-13 notes can be
        /// deleted.
        /// </summary>
        private void AddBaseReportControls()
        {

            //company information
            CompanyNameField = new RFTextBlock
            {
                CanDelete = false,
                Text = "<Company Name>",
                RFControlId = COMPANY_NAME_FIELD,
                Style = StyleHelper.Instance.GetStyle("ReportCompanyNameFieldBaseStyle")
            };

            CompanyAddressField = new RFTextBlock
            {
                CanDelete = false,
                Text = "<Address>",
                RFControlId = COMPANY_ADDRESS_FIELD,                
                Style = StyleHelper.Instance.GetStyle("ReportCompanyAddressFieldBaseStyle")
            };

            CompanyABNField = new RFTextBlock
            {
                CanDelete = false,
                Text = "<ABN>",
                RFControlId = COMPANY_ABN_FIELD,                
                Style = StyleHelper.Instance.GetStyle("ReportUserABNFieldBaseStyle")
            };

            CompanyEmailField = new RFTextBlock
            {
                CanDelete = false,
                Text = TextSlotCompanyEmail,
                RFControlId = COMPANY_EMAIL_FIELD,                
                Style = StyleHelper.Instance.GetStyle("ReportUserEmailFieldBaseStyle")
            };

            //date and title
            this.ReportDateField = new RFDateTextBlock
            {
                CanDelete = false,
                RFControlId = REPORT_DATE_FIELD,
                Style = StyleHelper.Instance.GetStyle("ReportDateFieldBaseStyle"),
				PrefixText = "Created:",
				AddPrefixText = true,
                Value = DateUtility.NowForClient()
            };

            this.ReportTitleField = new RFTextBlock
            {
                CanDelete = false,
                Text = "<Report Name>",
                RFControlId = REPORT_TITLE_FIELD,
                Style = StyleHelper.Instance.GetStyle("ReportTitleFieldBaseStyle")
            };

            ReportDateRangeField = new RFTextBlock
            {
                CanDelete = false,
                RFControlId = REPORT_DATE_RANGE_FIELD,
            };

            // Only the designer gets placeholder text here. At run time the date range stays empty
            // and collapsed until one of the SetReportDate… methods fills it in.
            if (DesignerProperties.GetIsInDesignMode(this))
            {
                ReportDateRangeField.Text = "<Date Range>";
                ReportDateRangeField.Visibility = Visibility.Visible;
            }
            else
            {
                ReportDateRangeField.Text = "";
                ReportDateRangeField.Visibility = Visibility.Collapsed;
            }
            ReportDateRangeField.Style = StyleHelper.Instance.GetStyle("ReportDateFieldBaseStyle");

            ReportFilterStringField = new RFTextBlock
            {
                CanDelete = false,
                RFControlId = REPORT_FILTER_FIELD,
            };

            // The filter field follows the same rule as the date range: a placeholder in the
            // designer, empty and collapsed at run time.
            if (DesignerProperties.GetIsInDesignMode(this))
            {
                ReportFilterStringField.Text = "<Filter String>";
                ReportFilterStringField.Visibility = Visibility.Visible;
            }
            else
            {
                ReportFilterStringField.Text = "";
                ReportFilterStringField.Visibility = Visibility.Collapsed;
            }
            ReportFilterStringField.Style = StyleHelper.Instance.GetStyle("ReportFiltersFieldBaseStyle");

            // The order in which fields are added to the header is the order of the header's
            // items.
            this.HeaderItems.Add(CompanyNameField);
            this.HeaderItems.Add(CompanyAddressField);
            this.HeaderItems.Add(CompanyABNField);
            this.HeaderItems.Add(CompanyEmailField);
            this.HeaderItems.Add(ReportDateField);
            this.HeaderItems.Add(ReportTitleField);
            this.HeaderItems.Add(ReportDateRangeField);
            this.HeaderItems.Add(ReportFilterStringField);

            // Starts collapsed; SetPeriod13Note shows or hides it.
            Period13NoteTextField = new RFTextBlock
            {
                RFControlId = PERIOD13_NOTE_TEXT_FIELD,
                Style = StyleHelper.Instance.GetStyle("ReportPageNumberFieldBaseStyle"),
                Margin = new Thickness(10),
                CanDelete = true,
                Text = "This report includes Year-End Adjustments.", 
                //there is no localised text, so use this hard coded instead
                Visibility = Visibility.Collapsed
            };
            this.FooterItems.Add(Period13NoteTextField);

            // Starts collapsed; SetPeriod13AsteriskNote shows or hides it, and the constructor
            // makes it the P13Footnote.
            Period13AsteriskNoteField = new RFTextBlock
            {
                RFControlId = PERIOD13_ASTERISK_NOTE_FIELD,
                Style = StyleHelper.Instance.GetStyle("ReportPageNumberFieldBaseStyle"),
                Margin = new Thickness(10),
                CanDelete = true,
                Text = "* Year-End Adjustments",
                Visibility = Visibility.Collapsed
            };
            this.FooterItems.Add(Period13AsteriskNoteField);

            PageNumberField = new RFPageNumber
            {
                RFControlId = PAGE_NUMBER_FIELD,
                Style = StyleHelper.Instance.GetStyle("ReportPageNumberFieldBaseStyle"),
                Margin = new Thickness(10),
                CanDelete = false,
                Height = 30
            };
            this.FooterItems.Add(PageNumberField);

            // Gives every new field a starting position straight away.
            UpdateBaseReportControlsLayout();
        }
	
        protected override void OnViewDataContextChanged(DependencyPropertyChangedEventArgs e)
        {
            base.OnViewDataContextChanged(e);
            // A null data context ends the method before anything is cleaned or bound.
            if (this.DataContext == null)
            {
                return; //no data context set - end here
            }
            // The grid is cleaned before the cleaning guard is checked, so even a view that has
            // already been cleaned clears its grid on a data context change.
            ReportDataListView.CleanObjects();
            if (_isCleaning || _hasCleaned)
            {
                return;
            }
            
            //if report data is requested, do not bind data again (the report data/images data will be cleaned at load view
			if (this.WorkspaceViewModel != null && ((IReportWorkspaceViewModel)this.WorkspaceViewModel).LoadCancelled)
            {
                return;
            }

            // HasLoadedData goes back to false so the completion path can set it again for the new
            // data.
            this.HasLoadedData = false;
            var reportDataViewModel = (IReportDataViewModel)this.DataViewModel;
            // The handler subscribed here is removed in CleanObjects.
            reportDataViewModel.DataViewPropertyChanged += OnReportDataViewPropertyChanged;

            // Initialise Report Table removes old columns and adds new ones used for this report
            this.InitialiseReportTable(true);
            // Non-table views bind straight to the collection view. The sort descriptions are
            // copied before ItemsSource is assigned and are restored only if the view has none
            // afterwards.
            if (this is INonTableReportView)
            {
                //keep current grouping
                var currentGrouping = new List<SortDescription>();
                if (reportDataViewModel.DataCollectionView.SortDescriptions != null && reportDataViewModel.DataCollectionView.SortDescriptions.Count > 0)
                {
                    currentGrouping.AddRange(reportDataViewModel.DataCollectionView.SortDescriptions);
                }

                ReportDataListView.ItemsSource = reportDataViewModel.DataCollectionView;

                //to keep grouping, restore grouping if needed
                if (reportDataViewModel.DataCollectionView.SortDescriptions != null && reportDataViewModel.DataCollectionView.SortDescriptions.Count == 0) 
                {
                    foreach (var currentSort in currentGrouping)
                    {
                        reportDataViewModel.DataCollectionView.SortDescriptions.Add(currentSort);
                    }
                }

                if (this.NonTableDataLoadCompleted != null)
                {
                    // For non-table views the completion event is raised synchronously, right
                    // after binding.
                    this.NonTableDataLoadCompleted(this, EventArgs.Empty);
                }
            }
            else
            {
                // Table views load through an async provider. Progress events are passed on, and
                // completion runs OnReportViewLoaded and then raises the completed event.
                var asyncDataProvider = reportDataViewModel.CreateAysncDataProvider();
                asyncDataProvider.DataLoadProgressChanged +=
                    (sender, pe) => this.RaiseDataLoadProgressChanged(pe);
                asyncDataProvider.DataLoadCompleted += (sender, ce) =>
                {
                    this.OnReportViewLoaded();
                    this.RaiseDataLoadCompletedEvent();
                };
                // A provider that has already finished raises completion at once, because its
                // completed event will not fire again.
                if (asyncDataProvider.HasLoaded)
                {
                    this.RaiseDataLoadCompletedEvent();
                }
                // The grid is bound to the provider's DesignTimeDataCollection.
                var items = asyncDataProvider.DesignTimeDataCollection;
                    ReportDataListView.ItemsSource = items;
            }

            // Filter changes refresh the filter caption, and rebinding requests rebuild the
            // company and title fields; CleanObjects removes both handlers.
            reportDataViewModel.DataFiltersChanged += new EventHandler(this.ReportView_DataFiltersChanged);

            reportDataViewModel.RebindingNeeded += new EventHandler(this.ReportView_RebindingNeeded);
        }

        protected void RaiseDataLoadProgressChanged(ProgressChangedEventArgs eventArgs)
        {
            // Passes progress on only when a listener exists.
            if (this.DataLoadProgressChanged != null)
            {
                this.DataLoadProgressChanged(this, eventArgs);
            }
        }
        protected void RaiseDataLoadCompletedEvent()
        {
            // OnReportDataLoadCompleted always runs. HasLoadedData and the final 100% progress
            // report follow only when DataLoadProgressChanged has a subscriber.
            OnReportDataLoadCompleted();
            if (this.DataLoadProgressChanged == null)
            {
                return;
            }
            this.HasLoadedData = true;
            this.DataLoadProgressChanged(this, new ProgressChangedEventArgs(100, null));
        }

        /// <summary>
        /// Empty hook, run each time a data load completes.
        /// </summary>
        protected virtual void OnReportDataLoadCompleted()
        {
            
        }

        /// <summary>
        /// Empty hook for derived reports to act on each item as it prints.
        /// </summary>
        public virtual void OnReportDataItemPrinting(PrintingReportItemEventArgs pe)
        {
            
        }

        //This property is set to true only after all data (non-paging) is loaded 
        //once it's true, it will be true for the rest of the report (avoid it to refresh after)
        public bool HasLoadedData 
        {
            get; 
            private set;
        }

        protected void ReportView_RebindingNeeded(object sender, EventArgs e)
        {
            // Rebuilds the company, title and layout fields from the current models.
            this.BindBaseReportControls();
        }

        protected void ReportView_DataFiltersChanged(object sender, EventArgs e)
        {
            // Refreshes the "Filters: ..." line from the model.
            this.SetFilterDisplayString();
        }

        /// <summary>
        /// Empty hook for derived reports, subscribed for each data context that gets bound.
        /// </summary>
        protected virtual void OnReportDataViewPropertyChanged(object sender, ReportDataViewPropertyChangedEventArgs e)
        {
			//this method is used for override later on
        }

        private static void OnReportDataListView_RequestBringIntoView(object sender, RequestBringIntoViewEventArgs e)
        {
            // Marking the request as handled keeps the enclosing scroll area from jumping to the
            // element that raised it.
            e.Handled = true;
        }

        private void OnReportDataListView_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            // Looks up a ScrollViewer named "PART_scrollViewer" in this view's own template;
            // nothing happens when it is not there.
            var o = Template.FindName("PART_scrollViewer", this);
            if (o != null && o is ScrollViewer)
            {
                (o as ScrollViewer).ScrollToVerticalOffset((o as ScrollViewer).VerticalOffset + (0 - e.Delta));
            }
        }

        /// <summary>
        /// Multi-value converter that gives the grid container's height: the first value minus the
        /// usable height of the second value when that value is a Thumb. For example, 600 and a
        /// Thumb of usable height 20 give 580.
        /// </summary>
        public class CalculateHeight : IMultiValueConverter
        {
            public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
            {
                if (!(values[0] is double))
                {
                    // A first value that is not a double yields the boxed integer 0.
                    return 0;
                }

                var totalHeight = ((double)values[0]);
                double empHeight = 0;

                var tmpUIElement = values[1];
                if (tmpUIElement != null && tmpUIElement is Thumb)
                {
                    empHeight = (tmpUIElement as Thumb).GetUIUsableSize().Height;
                }
                return totalHeight - empHeight;
            }

            public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
            {
                // Only one-way use is supported; converting back always throws.
                throw new NotImplementedException();
            }
        }

        private void OnReportViewLoaded()
        {
            // The first call that finds a workspace model binds the base fields, records each
            // column's display index and visibility, and sets _hasLoaded so none of this runs
            // again.
            if (!_hasLoaded && this.WorkspaceViewModel != null)
            {
                this.BindBaseReportControls();
                _columnStandardSettingList = new ColumnStandardSettingList();
                foreach (var column in Columns)
                {
                    _columnStandardSettingList.Add(column);
                }

                _hasLoaded = true;

                if (IsDrilldownCellCheckingEnabled && this.Mode == ViewMode.Print)
                {
                    // Passing true for handledEventsToo means mouse events still reach this
                    // handler after a cell has handled them.
                    this.AddHandler(MouseEnterEvent, new MouseEventHandler(this.HandleReportColumnMouseOverCell), true);
                    this.AddHandler(MouseMoveEvent, new MouseEventHandler(this.HandleReportColumnMouseOverCell), true);
                }
            }

            // These scrollbar settings and the height binding are reapplied on every load.
            this.ReportDataListView.SetValue(ScrollViewer.VerticalScrollBarVisibilityProperty, ScrollBarVisibility.Auto);
            this.ReportDataListView.SetValue(ScrollViewer.HorizontalScrollBarVisibilityProperty, ScrollBarVisibility.Auto);

			// The container height follows the body area's ActualHeight minus the Thumb found in
			// the footer area's Header, through CalculateHeight.
			var actualHeightBinding = new Binding("ActualHeight") { Source = BodyAreaContainer };
			var flowDocumentHeaderBinding = new Binding("Header") { Source = FooterAreaContainer };

			MultiBinding binding = new MultiBinding { Converter = new CalculateHeight() };
			binding.Bindings.Add(actualHeightBinding);
			binding.Bindings.Add(flowDocumentHeaderBinding);

			
			DataListContainer.SetBinding(HeightProperty, binding);

            // Applies the column and resize permissions that match the current mode.
            SetDesignTimeControlsVisibility();
        }

        public void ForceLoadReportForInMemoryPrinting()
        {
            // Raising Loaded by hand runs the load path for a view that is printed from memory
            // without ever being shown.
            var loadedArgs = new RoutedEventArgs(FrameworkElement.LoadedEvent, this);
            this.RaiseEvent(loadedArgs);
        }

		public override bool IsProcessed
		{
			// Always true for report views.
			get { return true; }
		}

		/// <summary>
		/// Created in InitializeComponents; its grid becomes ReportDataListView.
		/// </summary>
		internal ReportDataListContainer DataListContainer { get; private set; }

		public ReportDataGrid ReportDataListView { get; private set; }

		private ReportColumnCollection _Columns;
		private ReportGroupCollection _Groups;

		/// <summary>
		/// With Content serialization the designer saves the column items themselves, not a
		/// reference to the collection.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public virtual ReportColumnCollection Columns
		{
			// Created on first read, so this property is never null.
			get { return _Columns ?? (_Columns = new ReportColumnCollection()); }
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public ReportGroupCollection Groups
		{
			get { return _Groups ?? (_Groups = new ReportGroupCollection()); }
		}

        [Browsable(true)]
	    public bool CanUserSort
	    {
            get { return _CanUserSort; }
            set { _CanUserSort = value; }
	    }

        /// <summary>
        /// True when at least one column allows hiding; false when there are no columns.
        /// </summary>
        public bool CanUserHide
        {
            get { return this.Columns.Any(c => c.CanUserHide); }
        }

        public override void OnApplyTemplate()
        {
            // In the designer the base template logic is skipped.
            if (DesignerProperties.GetIsInDesignMode(this))
            {
                return;
            }
            base.OnApplyTemplate();
        }

		/// <summary>
		/// This method initialises the table to its current state.  Comprising of columns and groups
		/// </summary>
		internal void InitialiseReportTable(bool updateGrouping)
		{
			// The grid's columns are replaced by Columns sorted by DisplayIndex; columns with the
			// same index keep their order in the collection.
			if (ReportDataListView != null)
			{
				var columns = Columns.OrderBy(c => c.DisplayIndex).ToList();
				ReportDataListView.Columns.Clear();
				foreach (var column in columns)
				{
					ReportDataListView.Columns.Add(column);
				}
			}
			if (updateGrouping)
			{
				this.UpdateGroupStyles(true);
			}
		}

        /// <summary>
        /// Rebuilds one group style per group in collection order, with Level set to 0, 1, 2 and so
        /// on. With reInitialiseGroups the data view's GroupDescriptions are replaced as well, so
        /// the data grouping matches the styles. Without it only the appearance changes. The cast
        /// throws if the data view model is not an IRFDataCollectionViewModel.
        /// </summary>
        protected void UpdateGroupStyles(bool reInitialiseGroups = false)
        {
            var currentLevel = 0;
            ReportDataListView.GroupStyle.Clear();
            if (reInitialiseGroups)
            {
                ((IRFDataCollectionViewModel)DataViewModel).DataCollectionView.GroupDescriptions.Clear();
            }
            foreach (var group in Groups)
            {
                if (reInitialiseGroups)
                {
                    ((IRFDataCollectionViewModel)DataViewModel).DataCollectionView.GroupDescriptions.Add(group);
                }
                group.Level = currentLevel;
                ReportDataListView.GroupStyle.Add(new GroupStyleGenerator().GetGroupStyle(this.ReportDataListView, group));
                currentLevel++;
            }
        }

		public FlowDocument ReportDataDocumentView
		{
			// Always null; this view has no flow document.
			get { return null; }
		}

		public override void OnViewModeChanged(DependencyObject view, DependencyPropertyChangedEventArgs args)
		{
			base.OnViewModeChanged(view, args);
			// The new mode is passed to the components first, then the grid permissions and the
			// company text follow it, with placeholders appearing in design mode.
			UpdateControlsMode();
			SetDesignTimeControlsVisibility();
            this.SetBaseReportControlsText();

		}

		private void UpdateControlsMode()
		{
			// Union drops duplicates, so a component found in more than one area gets its mode set
			// once.
			foreach (var component in ((HeaderItems.OfType<IDesignComponent>()).Union(FooterItems.OfType<IDesignComponent>()).Union(BodyItems.OfType<IDesignComponent>())))
			{
				if (component != null)
				{
					component.Mode = Mode;
				}
			}
		}

		private void SetDesignTimeControlsVisibility()
		{
			// In design mode users can reorder, resize and sort columns and resize the container;
			// any other mode turns all four off.
			var isDesigning = Mode == ViewMode.Design;
			if (this.DataListContainer != null && ReportDataListView != null)
			{
                ReportDataListView.CanUserReorderColumns = isDesigning;
                ReportDataListView.CanUserResizeColumns = isDesigning;
                ReportDataListView.CanUserSortColumns = isDesigning;
                this.DataListContainer.AllowResize = isDesigning;
			}
		}

		#region Properties

		private DataRowsZebraStripeStyle _rowsZebraStripeStyle;

		/// <summary>
		/// Alternate gives alternating rows a near-white gray brush at 65% opacity and sets the
		/// base view's flag; any other value clears the flag and makes the background transparent.
		/// </summary>
		public DataRowsZebraStripeStyle RowsZebraStripeStyle
		{
            get { return _rowsZebraStripeStyle; }
            set
            {
                _rowsZebraStripeStyle = value;
                if (_rowsZebraStripeStyle == DataRowsZebraStripeStyle.Alternate)
                {
                    // The ShowStripe flag needs to be set on the base view (RFViewBase)
                    this.ShowZebraStripesInGrids = true;
                    SolidColorBrush brush = new SolidColorBrush(new Color() { A = 255, R = 242, G = 242, B = 242 });
                    brush.Opacity = 0.65;
                    this.ReportDataListView.AlternatingRowBackground = brush;
                }
                else
                {
                    this.ShowZebraStripesInGrids = false;
                    this.ReportDataListView.AlternatingRowBackground = Brushes.Transparent;
                }
            }
		}

	    /// <summary>
	    /// Each *_FIELD constant is the RFControlId that AddBaseReportControls gives a field and
	    /// that SetBaseFields looks up to find that field again.
	    /// </summary>
	    public const string REPORT_TITLE_FIELD = "ReportTitleField";
	    public RFTextBlock CompanyNameField { get; private set; }

	    public const string COMPANY_NAME_FIELD = "CompanyNameField";
	    public RFTextBlock CompanyAddressField { get; private set; }

	    public const string COMPANY_ADDRESS_FIELD = "CompanyAddressField";
	    public RFTextBlock CompanyABNField { get; private set; }

	    public const string COMPANY_ABN_FIELD = "CompanyABNField";
	    public RFTextBlock CompanyEmailField { get; private set; }

	    public const string COMPANY_EMAIL_FIELD = "CompanyEmailField";
	    public RFPageNumber PageNumberField { get; private set; }

	    public const string PAGE_NUMBER_FIELD = "PageNumberField";
	    public RFDateTextBlock ReportDateField { get; private set; }

	    public const string REPORT_DATE_FIELD = "ReportDateField";
	    public RFTextBlock ReportTitleField { get; private set; }
	    public RFTextBlock ReportDateRangeField { get; private set; }

	    public const string REPORT_DATE_RANGE_FIELD = "ReportDateRangeField";
	    public RFTextBlock ReportFilterStringField { get; private set; }

	    public const string REPORT_FILTER_FIELD = "ReportFilterStringField";
        public RFTextBlock Period13NoteTextField { get; private set; }

	    public const string PERIOD13_NOTE_TEXT_FIELD = "Period13NoteTextField";
        public RFTextBlock Period13AsteriskNoteField { get; private set; }

	    public const string PERIOD13_ASTERISK_NOTE_FIELD = "Period13AsteriskNoteField";

	    #endregion

		// Protects against any attempt to clean up this object twice
		private bool _isCleaning;
		/// <summary>
		/// Set at the end of CleanObjects and never cleared, so every later data context change
		/// skips binding.
		/// </summary>
		private bool _hasCleaned;

		#region Protected Methods
        /// <summary>
        /// Empty hook; BindBaseReportControls calls it before the layout pass.
        /// </summary>
        protected virtual void SetBaseReportFields()
        {

        }

        protected void SetReportDateRangeField(DateTime startDate, DateTime endDate)
        {
            // No period-13 option, so the year argument has no effect on this path.
            SetReportDateRangeField(startDate, endDate, Period13Options.None, 1901);
        }
        protected void SetReportYearRangeField(string fromMonthYear, string toMonthYear)
        {
            // With arguments "A" and "B" the field reads "A To B" and becomes visible.
            this.ReportDateRangeField.Text = fromMonthYear + " To " + toMonthYear;
            this.ReportDateRangeField.Visibility = Visibility.Visible;
        }

        protected string DateRangeMiddleWord
        {
            get
            {
                return "To";
            }
        }
        protected void SetReportDateRangeField(DateTime startDate, DateTime endDate, VALNEVIK.Huxley.API.Enums.Period13Options option, int financialYear)
        {
            // Cases are tested in order and the first match wins. The Only option gives "Year-End
            // Adjustments" followed by the year, even when the dates differ. The same calendar day
            // gives one short date. A range that does not start on the first day of a month or end
            // on the last day of a month gives "short date To short date". Whole months in the
            // same month and year give that month's name and year. Any other range of whole months
            // keeps the default "month year To month year".
            string strDate = @"{0:MMMM yyyy} " + DateRangeMiddleWord + " {1:MMMM yyyy}";
            if(option == Period13Options.Only)
            {
                strDate = @"Year-End Adjustments " + financialYear;
            }
            else if (startDate.Date == endDate.Date)
            {
                // Only the date parts are compared, so different times on the same day still
                // produce a single short date.
                strDate = @"{0:d}";
            }
            else if (!startDate.IsFirstDayInMonth() || !endDate.IsLastDayInMonth())
            {
                strDate = "{0:d} " + DateRangeMiddleWord + " {1:d}";
            }
            else if (startDate.Month == endDate.Month && startDate.Year == endDate.Year)
            {
                strDate = @"{0:MMMM yyyy}";
            }

            this.ReportDateRangeField.Text = String.Format(strDate, startDate, endDate);
            this.ReportDateRangeField.Visibility = Visibility.Visible;
        }

        protected void SetReportDateRangeFieldMonthYear(DateTime date)
        {
            string strDate = @"{0:MMMM yyyy}";
            // Shows one month name and year in the date range slot.
            this.ReportDateRangeField.Text = String.Format(strDate, date);
            this.ReportDateRangeField.Visibility = Visibility.Visible;
        }

        protected void SetReportDateField(DateTime date)
        {
            string strDate = @"As of {0:d}";
            // Writes "As of" plus the short date into the date range slot and makes it visible.
            this.ReportDateRangeField.Text = String.Format(strDate, date);
            this.ReportDateRangeField.Visibility = Visibility.Visible;
        }

		internal void SetBaseFields()
		{
		    // After the header items have been replaced, this points each property back at the
		    // control carrying its RFControlId. An id that is not found keeps the previous
		    // reference, and SingleOrDefault throws if an id appears twice.
		    if (HeaderItems == null)
		        return;
			var headerControls = this.HeaderItems.OfType<IRFControl>();
			var reportTitleField =
				headerControls.SingleOrDefault(h => h.RFControlId == REPORT_TITLE_FIELD);
			if (reportTitleField != null)
			{
				this.ReportTitleField = reportTitleField as RFTextBlock;
			}

			var companyNameField =
				headerControls.SingleOrDefault(h => h.RFControlId == COMPANY_NAME_FIELD);
			if (companyNameField != null)
			{
				this.CompanyNameField = companyNameField as RFTextBlock;
			}

            var companyAddrField = headerControls.SingleOrDefault(h => h.RFControlId == COMPANY_ADDRESS_FIELD);
            if (companyAddrField != null)
            {
                this.CompanyAddressField = companyAddrField as RFTextBlock;
            }

            var companyEmailField =
                headerControls.SingleOrDefault(h => h.RFControlId == COMPANY_EMAIL_FIELD);
            if (companyEmailField != null)
            {
                this.CompanyEmailField = companyEmailField as RFTextBlock;
            }

            var companyABNField = headerControls.SingleOrDefault(h => h.RFControlId == COMPANY_ABN_FIELD);
            if (companyABNField != null)
            {
                this.CompanyABNField = companyABNField as RFTextBlock;
            }

            var reportDateField = headerControls.SingleOrDefault(h => h.RFControlId == REPORT_DATE_FIELD);
			if (reportDateField != null)
			{
				// The new date field takes the date value held by the previous one.
				var oldDateValue = ReportDateField.Value;
				this.ReportDateField = reportDateField as RFDateTextBlock;
			    if (this.ReportDateField != null)
			    {
			        this.ReportDateField.Value = oldDateValue;
			    }

			}

            var reportDateRangeField =
				headerControls.SingleOrDefault(h => h.RFControlId == REPORT_DATE_RANGE_FIELD);
            if (reportDateRangeField != null)
            {
                this.ReportDateRangeField = reportDateRangeField as RFTextBlock;
            }

            var reportFilterField =
                headerControls.SingleOrDefault(h => h.RFControlId == REPORT_FILTER_FIELD);
            if (reportFilterField != null)
            {
                this.ReportFilterStringField = reportFilterField as RFTextBlock;
            }

			// The page number is looked up among HeaderItems only.
			var pageNumberField =
				headerControls.SingleOrDefault(h => h.RFControlId == PAGE_NUMBER_FIELD);
			if (pageNumberField != null)
			{
				this.PageNumberField = pageNumberField as RFPageNumber;
			}
		}

		#endregion

	    public override void CleanObjects()
	    {
			// While _isCleaning is set, OnViewDataContextChanged returns before binding.
			_isCleaning = true;

			if (ReportDataListView != null)
            {
                // Any text block in the grid that implements IDisposable is disposed before the
                // bindings and the item source are cleared.
                foreach (var txt in ReportDataListView.GetChildsByType<TextBlock>(true))
                {
                    var disp = txt as IDisposable;
                    if (disp != null)
                    {
                        disp.Dispose();
                    }
                }

                BindingOperations.ClearAllBindings(ReportDataListView);
				ReportDataListView.CleanObjects();
				ReportDataListView.ItemsSource = null;
			}

	        var reportDataViewModel = this.DataViewModel as IReportDataViewModel;
	        if (reportDataViewModel != null)
	        {
				var asyncDataLoader = reportDataViewModel.AysncDataProvider; 
				if(asyncDataLoader != null)
				{
					// A running async load is cancelled before its provider is disposed.
					asyncDataLoader.CancelDataLoad();
					asyncDataLoader.Dispose();
				}

                // Unsubscribes the three handlers that OnViewDataContextChanged added, then cleans
                // the model itself.
                reportDataViewModel.DataViewPropertyChanged -= OnReportDataViewPropertyChanged;
                reportDataViewModel.DataFiltersChanged -= ReportView_DataFiltersChanged;
	            reportDataViewModel.RebindingNeeded -= ReportView_RebindingNeeded;
	            reportDataViewModel.CleanObjects();
	        }
            base.CleanObjects();
			// A full garbage collection runs on every cleanup, after the base cleanup.
			GC.Collect();
			_isCleaning = false;
			// From here on, any data context change stops after cleaning the grid.
			_hasCleaned = true;
	    }
		#region Drill Codes
		/// <summary>
		/// Get event arguments of drill down to group header
		/// Single Sources for Base Data Model, assume to use data model in group assignment claim
		/// e.g.If Group 2 header refering data model is invalid, Group 1 header refering data model will be returned
		/// </summary>
		/// <typeparam name="DM">Drill Down Data Model, must be an RFDataModel</typeparam>
		/// <param name="args">drilldown event arguments</param>
		/// <param name="data">data model</param>
		/// <returns></returns>
		public bool GetDrilldownGroupHeader<DM>(ReportDrilldownEventArgs args, out DM data)
			where DM : RFDataModel
		{
			data = null;
			if (args.DrilldownType != DrilldownType.GroupHeader ||
				!(args is ReportGroupHeaderDrilldownEventArgs)) return false;
				// Succeeds when the group contains at least one DM, searching sub-groups depth
				// first; it fails for other drilldown types and for empty groups.
				if ((args as ReportGroupHeaderDrilldownEventArgs).Group.Items.Count > 0)
				{
					GetDrillDownDataModel(
					(args as ReportGroupHeaderDrilldownEventArgs).Group.Items, out data);
					if (data != null)
						return true;
				}
				return false;
		}

		/// <summary>
		/// Get the clicked cell of a data record drill down: the binding path of its column and
		/// its data model. False, with null outputs, for any other drill down or another model type.
		/// </summary>
		public bool GetDrilldownCellDetails<DM>(ReportDrilldownEventArgs args, out string fieldName, out DM dataModel)
			where DM : class
		{
			fieldName = null;
			dataModel = null;
			var recordArgs = args as ReportDataRecordDrilldownEventArgs;
			// Only data record drilldowns qualify.
			if (recordArgs == null || recordArgs.DrilldownType != DrilldownType.DataRecord)
				return false;
			dataModel = recordArgs.DataObject as DM;
			if (dataModel == null)
				return false;
			// A record without a column still succeeds, with fieldName left null.
			if (recordArgs.Column != null)
				fieldName = recordArgs.Column.BindingPathName;
			return true;
		}

		/// <summary>
		/// First item of type DM in a group's items, looking into sub-groups in order; null if none.
		/// </summary>
		public static void GetDrillDownDataModel<DM>(System.Collections.IEnumerable items, out DM data)
			where DM : class
		{
			// Depth-first search. For items [subgroup(a, b), c], a is returned if it is a DM; if
			// the subgroup holds no DM, the search goes on to c.
			data = null;
			if (items == null)
				return;
			foreach (var item in items)
			{
				var subGroup = item as CollectionViewGroup;
				if (subGroup != null)
					GetDrillDownDataModel(subGroup.Items, out data);
				else
					data = item as DM;
				if (data != null)
					return;
			}
		}

		/// <summary>
		/// Get event arguments of drill down to group footer value template
		/// Single Sources for Base Group Template, assume to use group template added in group assignment claim
		/// e.g.If Group 2 footer refering template is invalid, Group 1 footer refering group template set to null
		/// </summary>
		/// <param name="args">drilldown event arguments</param>
		/// <param name="contentBindingPath">content binding path, used to find from visual tree along with data info</param>
		/// <param name="data">bind to data, used to find from visual tree along with layout path info</param>
		/// <param name="reportGroup">report group instance</param>
		/// <returns>is drilldown to group footer</returns>
		public bool GetDrilldownGroupFooter(ReportDrilldownEventArgs args, out string contentBindingPath, out object data, out ReportGroup reportGroup)
		{
			// The public form always works out the report group as well.
			return GetDrilldownGroupFooter(args, out contentBindingPath, out data, true, out reportGroup);
		}

		private bool GetDrilldownGroupFooter(ReportDrilldownEventArgs args, out string contentBindingPath, out object data, bool identifyReportGroup, out ReportGroup reportGroup)
		{
			contentBindingPath = null;
			data = null;
			reportGroup = null;
			if (args.DrilldownType != DrilldownType.GroupFooter ||
				!(args is ReportGroupFooterDrilldownEventArgs)) return false;
			ReportGroupFooterDrilldownEventArgs fArgs = (args as ReportGroupFooterDrilldownEventArgs);
			// A FooterItem's DataProperty is used first.
			if (fArgs.Sender is FooterItem)
			{
				FooterItem fi = fArgs.Sender as FooterItem;
				contentBindingPath = fi.DataProperty;
			}
			// Otherwise the path comes from the TextBlock's Text binding, when there is one.
			if (contentBindingPath == null && fArgs.Sender is TextBlock)
			{
				BindingExpression be = (fArgs.Sender as TextBlock).GetBindingExpression(TextBlock.TextProperty);
				if (be != null && be.ParentBinding != null && be.ParentBinding.Path != null)
					contentBindingPath = be.ParentBinding.Path.Path;
			}
			var colGrp = fArgs.Group;
			// The data output is the group key, not an item inside the group.
			data = colGrp.Name;
			if (identifyReportGroup)
				reportGroup = GetReportGroup(colGrp);
			return true;
		}

		/// <summary>
		/// Generic form of the footer lookup above: the group key as a DM; false when the args are
		/// not a group-footer drilldown or the key is no DM.
		/// </summary>
		public bool GetDrilldownGroupFooter<DM>(ReportDrilldownEventArgs args, out string contentBindingPath, out DM data, out ReportGroup reportGroup)
			where DM : class
		{
			object groupName;
			// The report group is worked out here, unlike in the overload that returns only the
			// data.
			bool isFooter = GetDrilldownGroupFooter(args, out contentBindingPath, out groupName, true, out reportGroup);
			data = groupName as DM;
			// Fails both for args that are not a footer drilldown and for a group key that is not
			// a DM.
			return isFooter && data != null;
		}

		/// <summary>
		/// Footer drilldown to the group's own data model: the group key as a DM.
		/// </summary>
		public bool GetDrilldownGroupFooter<DM>(ReportDrilldownEventArgs args, out DM data)
			where DM : class
		{
			string contentBindingPath;
			object groupName;
			ReportGroup reportGroup;
			// Skips the report group lookup, because this overload does not return it.
			bool isFooter = GetDrilldownGroupFooter(args, out contentBindingPath, out groupName, false, out reportGroup);
			data = groupName as DM;
			return isFooter && data != null;
		}

		/// <summary>
		/// Header drilldown to the group's own data model: the group key (the CollectionViewGroup's
		/// Name) as a DM, where GetDrilldownGroupHeader returns the group's first item instead.
		/// </summary>
		public bool GetDrilldownGroup<DM>(ReportDrilldownEventArgs args, out DM data)
			where DM : class
		{
			var hArgs = args as ReportGroupHeaderDrilldownEventArgs;
			// The group key is used, not its items. Any other drilldown type, or a key that is not
			// a DM, gives null and false.
			data = hArgs != null && args.DrilldownType == DrilldownType.GroupHeader ? hArgs.Group.Name as DM : null;
			return data != null;
		}

		/// <summary>
		/// Get report group instance only possible, due to CollectionViewGroup level issue, we have to 
		/// use reflection to find protected parent group field (unable to track exact report group level)
		/// e.g. if grand parent is null, and group level is 2, it meaning the footer is at the 2nd report group
		/// </summary>
		/// <param name="cvg"><b>CollectionViewGroup</b> instance</param>
		/// <returns>report group instance</returns>
		private ReportGroup GetReportGroup(CollectionViewGroup cvg)
		{
			// A bottom-level group maps to the last entry in Groups.
			if (cvg.IsBottomLevel)
			{
				int index = Groups.Count - 1;
				return Groups[index];
			}
			// use reflection to check parent group
			PropertyInfo pi = cvg.GetType().GetProperty("GroupBy",
				BindingFlags.NonPublic | BindingFlags.Instance);
			if (pi == null)
				return null;
			object o = pi.GetValue(cvg, null);
			if (o == null || !(o is ReportGroup))
				return null;
			// The non-public GroupBy value, when it is a ReportGroup, is mapped by its Level. For
			// example, Level 2 returns Groups[1]; a missing property or a value of another type
			// returns null.
			return Groups[(o as ReportGroup).Level - 1];
		}

        protected void SetPeriod13Note(bool toShow)
        {
            // Shows the note when true and collapses it when false.
            Period13NoteTextField.Visibility = toShow ? Visibility.Visible : Visibility.Collapsed;
        }

        protected void SetPeriod13AsteriskNote(bool toShow)
        {
            // Shows the asterisk note when true and collapses it when false.
            Period13AsteriskNoteField.Visibility = toShow ? Visibility.Visible : Visibility.Collapsed;
        }

	    /// <summary>
	    /// Records each column's display index and visibility at the first load; it stays null
	    /// until then.
	    /// </summary>
	    private ColumnStandardSettingList _columnStandardSettingList;

	    private const string TextSlotCompanyAddress = "<Company Address>";
        private const string TextSlotCompanyEmail = "<Email>";
        /// <summary>
        /// Number of parent steps searched when looking for the DataGridCell under the mouse.
        /// </summary>
        private const int MaxLookupLevel = 5;

	    public bool IsDrilldownCellCheckingEnabled
	    {
	        get { return _isDrilldownCellCheckingEnabled; }
            set { _isDrilldownCellCheckingEnabled = value; }
	    }

        private void HandleReportColumnMouseOverCell(object sender, MouseEventArgs args)
        {
            // Finds the cell under the pointer, searching the logical tree first and then the
            // visual tree, each for up to MaxLookupLevel parents.
            var mouseOver = args.MouseDevice.DirectlyOver;
            if (mouseOver == null)
            {
                return;
            }
            DependencyObject depObj = mouseOver as DependencyObject;
            if (depObj == null)
            {
                return;
            }
            var cell = LogicalTreeHelperEx.GetParentByType<DataGridCell>(depObj, MaxLookupLevel) ??
                                      VisualTreeHelperEx.GetParentByType<DataGridCell>(depObj, MaxLookupLevel);
            if (cell == null)
            {
                return;
            }
            var customCell = new CustomDataGridCell(cell);
            // Each cell is styled once; the flag kept through CustomDataGridCell stops the style
            // from being set again on later mouse moves.
            if (customCell.DrilldownStyleIsSet)
            {
                return;
            }
            if (!(cell.Column is ReportColumn))
            {
                return;
            }
            var col = cell.Column as ReportColumn;
            if (col.Binding == null)
            {
                return;
            }
            var bind = col.Binding as Binding;
            if (bind == null)
            {
                return;
            }
            // The column's binding path is the column name passed to IsCellDrilldownEnable.
            // Columns with no binding, or with a binding that is not a Binding, are skipped.
            var columnName = bind.Path.Path;
            var isDrillable = IsCellDrilldownEnable(columnName, cell.DataContext);
            cell.Style = col.GetCellStyle(isDrillable);
            customCell.DrilldownStyleIsSet = true;
            customCell.Persist();
        }

        protected virtual bool IsCellDrilldownEnable(string columnName, object dataModel)
        {
            // By default no cell can be drilled into; derived reports override this.
            return false;
        }

        public bool IsDataRecordDrilldownEnabled(string column, object dataModel)
        {
            // Public access to the same per-cell rule.
            return this.IsCellDrilldownEnable(column, dataModel);
        }
		#endregion Drill Code

        public event EventHandler NonTableDataLoadCompleted;
        public event DataLoadProgressChangedHandler DataLoadProgressChanged;

		#region Handle 13 Month Footnotes
        private void OnReportDataListViewDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Arms the footnote scan and clears IsP13Data when automatic footnotes are on and a
            // new non-null context arrives.
            if (AutoShowP13Footnote && e.NewValue != null)
            {
                IsP13Data = false;
                ToRunHandleP13Footnote = true;
            }
        }

        void OnReportDataListViewLayoutUpdated(object sender, EventArgs e)
        {
            // Runs on every layout pass; the guard inside HandleP13Footnote keeps extra passes
            // cheap.
            HandleP13Footnote();
        }

        /// <summary>
        /// Off by default, in which case the scan never runs.
        /// </summary>
        bool _autoShowP13Footnote = false;
        public bool AutoShowP13Footnote
        {
            get { return _autoShowP13Footnote; }
            set { _autoShowP13Footnote = value; }
        }

        /// <summary>
        /// Set by the constructor to the asterisk note field.
        /// </summary>
        public IRFControl P13Footnote = null;
        public bool IsP13Data { get; private set; }
        bool ToRunHandleP13Footnote = false;
        private void HandleP13Footnote()
        {
            // The check runs once per data context change, in print mode only. The flag is cleared
            // when items exist to scan, so later layout passes do nothing until the next change.
            if (!AutoShowP13Footnote || !ToRunHandleP13Footnote || this.Mode != ViewMode.Print)
            {
                return;
            }
            // With no items yet the scan stays armed, and the next layout pass tries again.
            if (this.ReportDataListView.Items != null && this.ReportDataListView.Items.Count > 0)
            {
                ToRunHandleP13Footnote = false;
                // Top-level items are checked first. If none has the flag, the names of
                // second-level groups that are RFDataModels are checked, stopping at the first one
                // that is flagged. This sets IsP13Data only and changes no field's visibility.
                var rcdsItms0 = this.ReportDataListView.Items.OfType<RFDataModel>().Where(itm => itm.IsP13FlagOn);
                IsP13Data = rcdsItms0.Count() > 0;
                if (!IsP13Data)
                {
                    var grps0 = this.ReportDataListView.Items.Groups;
                    if (grps0 != null && grps0.Count > 0)
                    {
                        var grps = grps0.OfType<CollectionViewGroup>();
                        if (grps.Count() > 0)
                        {
                            foreach (var grp in grps)
                            {
                                var grps2 = grp.Items.OfType<CollectionViewGroup>().Where(grp2Item => grp2Item.Name is RFDataModel);
                                if (grps2.Count() > 0)
                                {
                                    foreach (var grp2 in grps2)
                                    {
                                        IsP13Data = ((RFDataModel)grp2.Name).IsP13FlagOn;
                                        if (IsP13Data)
                                        {
                                            return;
                                        }
                                    }
                                }
                            }
                            
                        }
                    }
                }
            }
        }

		#endregion

        public bool IsViewStandardSettingsChanged
        {
            get
            {
                // False until the first load has recorded the columns.
                if (_columnStandardSettingList == null)
                {
                    return false;
                }
                // True as soon as any recorded column has a different visibility or display index
                // from the one it had at the first load.
                return _columnStandardSettingList.Any(css => 
                    css.DefaultVisibility != css.Column.Visibility //if visibility of columns are changed
                    || css.DisplayIndex != css.Column.DisplayIndex); //or the order of the columns are changed
            }
        }

	    public void ResetViewStandardSettings()
	    {
	        // When there are more recorded entries than current columns, entries for removed
	        // columns are dropped and the rest are renumbered 0, 1, and so on in their old order.
	        // For example, indexes 0, 1, 2 with the middle column removed become 0, 1.
	        var maxCount = Columns.Count;
            if (_columnStandardSettingList.Count() > maxCount)
            {
                for (int i = _columnStandardSettingList.Count() - 1;  i >= 0; i --)
                {
                    var css = _columnStandardSettingList.ElementAt(i);
                    if (!Columns.Any(c => c.Equals(css.Column)))
                    {
                        _columnStandardSettingList.RemoveAt(i);
                    }
                }
                var index = 0;
                foreach (var css in _columnStandardSettingList.OrderBy(i => i.DisplayIndex))
                {
                    css.DisplayIndex = index++;
                }
            }

            // Then every remaining column gets back its recorded index and visibility.
            foreach (var css in _columnStandardSettingList.OrderBy(i => i.DisplayIndex))
            {
                css.Column.DisplayIndex = css.DisplayIndex;
                css.Column.Visibility = css.DefaultVisibility; 
            }
        }

        public System.Windows.Controls.ItemCollection Items
        {
            // The grid's items, including any grouping applied by the view.
            get { return this.ReportDataListView.Items; }
        }

        #region code for IReportView

        /// <summary>
        /// Empty hook called for each text row during export.
        /// </summary>
        public virtual void OnExportTextRow(TextExportEventArgs args)
        {

        }
		#endregion

        /// <summary>
        /// Empty hook for derived reports, called when a column is added.
        /// </summary>
        public virtual void OnColumnAdded()
        {

        }

        /// <summary>
        /// Empty hook for derived reports, called when a column is removed.
        /// </summary>
        public virtual void OnColumnRemoved()
        {

        }

		protected void SizeColumnsToDataSize(decimal largestNumber, IEnumerable<ReportColumn> columns, bool roundToWholeDollar = false)
		{
			//calculate width
		    var width = largestNumber.FormatCurrency(roundToWholeDollar).Length * 6.7;
			foreach (var column in columns)
            {
				//keep precise width
                column.Width = new System.Windows.Controls.DataGridLength(width, System.Windows.Controls.DataGridLengthUnitType.Pixel);
                // Invalidating Width makes the grid measure the column again with the new pixel
                // width.
                column.InvalidateProperty(FrameworkElement.WidthProperty);
            }
        }
		
        protected void SetGroupVisibility(bool showGroup, params string[] groupPropertyNames)
        {
            // A null or empty list of names does nothing.
            if (groupPropertyNames == null || groupPropertyNames.Length == 0)
            {
                return;
            }
            var groupVisibility = showGroup ? Visibility.Visible : Visibility.Collapsed;
            // Only groups that are named in the list and whose header or footer visibility differs
            // from the requested one change, so a repeated call neither changes anything nor
            // rebuilds the styles.
            var visibleGroups = Groups.Where(g => groupPropertyNames.Contains(g.PropertyName) && (g.GroupHeaderVisiblity != groupVisibility || g.GroupFooterVisiblity != groupVisibility)); 
            if (visibleGroups.Any())
            {
                foreach (var group in visibleGroups)
                {
                    group.GroupHeaderVisiblity = group.GroupFooterVisiblity = groupVisibility;
                }
                // Rebuilds the group styles without regrouping the data.
                this.UpdateGroupStyles();
            }
        }

	    /// <summary>
	    /// One recorded column: the column itself plus the display index and visibility it had at
	    /// the first load.
	    /// </summary>
	    private class ColumnStandardSetting
	    {
	        public ReportColumn Column
	        {
	            get;
	            set;
	        }

	        public int DisplayIndex
	        {
	            get;
	            set;
	        }

	        public Visibility DefaultVisibility
	        {
	            get;
	            set;
	        }
	    }

	    private class ColumnStandardSettingList : List<ColumnStandardSetting>
	    {
	        /// <summary>
	        /// Records a column's current display index and visibility.
	        /// </summary>
	        public void Add(ReportColumn column)
	        {
	            var newCss = new ColumnStandardSetting()
	            {
	                Column = column, 
                    DisplayIndex = column.DisplayIndex,
                    DefaultVisibility = column.Visibility
	            };
	            // newCss is a ColumnStandardSetting, so this call resolves to List.Add rather than
	            // back to this method.
	            this.Add(newCss);
	        }
	    }
    }
}
