/*
 * Defines the small definition objects that report markup uses to describe group header and footer
 * fields, plus the routed event arguments for a footer calculation. Footer fields are told apart
 * by subtype. A StaticText carries a fixed label, a Sum marks a column whose group total the
 * footer code computes, and both name their column through DataProperty.
 */
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Markup;
using System.Windows.Controls;
using System.Windows.Data;
using VALNEVIK.Huxley.RF.Resources.Utilities;
using VALNEVIK.Huxley.RF.Core.Presentation.Utils;

namespace VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents
{
	public class GroupHeaderFieldDef
	{
		public string DataProperty { get; set; }
	}

	public class GroupHeaderFieldCollection : ObservableCollection<GroupHeaderFieldDef>
	{

	}

	public class FooterFieldDef
	{
        public string DataProperty { get; set; }
	}

	public class FooterFieldCollection : ObservableCollection<FooterFieldDef>
	{

	}

	public class StaticText : FooterFieldDef
	{
		public StaticText()
		{
			// The label defaults to a total caption, and markup can replace it through Text.
			this.Text = "Total:";
		}

		public string Text { get; set; }
	}

	public class Sum : FooterFieldDef
	{
    }


	public class GroupFooterTextCalcEventArgs : RoutedEventArgs
	{
		public GroupFooterTextCalcEventArgs() : base()
		{ }

		public GroupFooterTextCalcEventArgs(RoutedEvent routedEvent, object sender) : base(routedEvent, sender)
		{ }

		/// <summary>
		/// Group, calculation type and output are set together here; the other two constructors
		/// leave all three unset.
		/// </summary>
		public GroupFooterTextCalcEventArgs(CollectionViewGroup group, FooterCalcType calcType, object calcOutput, RoutedEvent routedEvent)
			: base(routedEvent)
		{

			Group = group;
			CalcType = calcType;
			CalculationOutput = calcOutput;

		}

		#region Properties

		public CollectionViewGroup Group
		{
			get;
			private set;
		}

		public FooterCalcType CalcType
		{
			get;
			private set;
		}
		public object CalculationOutput { get; set; }
		#endregion Properties
	}
}
