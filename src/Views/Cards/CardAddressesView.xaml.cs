/*
 * Decides which cells of a card addresses report respond to a drilldown, and opens the matching
 * card window when one is clicked. IsCellDrilldownEnable accepts only RFCardAddressesDataModel
 * rows and a fixed list of column names, and only when that cell's value is non-empty.
 * OnReportDrilldown accepts only data record clicks and reads the column and row through
 * GetDrilldownCellDetails. It then applies the same enabling rule again. Custom list and custom
 * field columns open the card's custom fields page, and every other enabled column opens the
 * card's details page.
 */
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Cards;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Reports.Views.Base;
using VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents;
using VALNEVIK.Huxley.UI.API.Base;
using VALNEVIK.Huxley.UI.API.Enums;

namespace VALNEVIK.Huxley.RF.Reports.Views.Cards
{
	/// <summary>
	/// Interaction logic for CardAddressesView.xaml
	/// </summary>
	public partial class CardAddressesView : ReportView
	{
		public CardAddressesView()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Returns true only when the row is an RFCardAddressesDataModel, the column is one of the
		/// names listed below, and that column's value is present. Any other row type, column name
		/// or empty value gives false.
		/// </summary>
		protected override bool IsCellDrilldownEnable(string columnName, object dataModel)
		{
			RFCardAddressesDataModel details = dataModel as RFCardAddressesDataModel;

			// A null dataModel, or a row of another type, fails the cast and ends here with false.
			if (details == null)
				return false;

			// Column names mirror property paths on the row, so Address3.Fax refers to
			// details.Address3.Fax. A name missing from this list reaches the default branch and
			// is never clickable.
			switch (columnName)
			{
				case "Address1.ContactName":
				case "CardName":
				case "Address1.Phone1":
				case "Address1.Phone2":
				case "Address1.Phone3":
				case "Address2.Phone1":
				case "Address2.Phone2":
				case "Address2.Phone3":
				case "Address3.Phone1":
				case "Address3.Phone2":
				case "Address3.Phone3":
				case "Address4.Phone1":
				case "Address4.Phone2":
				case "Address4.Phone3":
				case "Address5.Phone1":
				case "Address5.Phone2":
				case "Address5.Phone3":
				case "Address1.Address":
				case "Address2.Address":
				case "Address3.Address":
				case "Address4.Address":
				case "Address5.Address":
				case "Address1.Fax":
				case "Address2.Fax":
				case "Address3.Fax":
				case "Address4.Fax":
				case "Address5.Fax":
				case "CustomField1":
				case "CustomField2":
				case "CustomField3":
				case "Address1.Email":
				case "Address2.Email":
				case "CardIdentifier":
				case "Address3.Email":
				case "Address4.Email":
				case "Address5.Email":
				case "Address1.WebAddress":
				case "Address2.WebAddress":
				case "Address3.WebAddress":
				case "Address4.WebAddress":
				case "Address5.WebAddress":
				case "CustomList1":
				case "CustomList2":
				case "CustomList3":

					// Every listed column has one matching clause here. The clause is true when
					// that column's value is null or empty, and for AddressN columns also when the
					// AddressN object itself is null, which must be checked before its member is
					// read. Example: Address3.Fax gives false when Address3 is null. When
					// Address3.Fax holds text, no clause matches and true is returned. A column
					// added to the case list without a clause here would always be enabled.
					if ((columnName == "CardName" && string.IsNullOrEmpty(details.CardName)) ||
						(columnName == "Address1.ContactName" && (details.Address1 == null || string.IsNullOrEmpty(details.Address1.ContactName))) ||
						(columnName == "Address1.Phone1" && (details.Address1 == null || string.IsNullOrEmpty(details.Address1.Phone1))) ||
						(columnName == "Address1.Address" && (details.Address1 == null || string.IsNullOrEmpty(details.Address1.Address))) ||
						(columnName == "Address1.Phone2" && (details.Address1 == null || string.IsNullOrEmpty(details.Address1.Phone2))) ||
						(columnName == "Address1.Phone3" && (details.Address1 == null || string.IsNullOrEmpty(details.Address1.Phone3))) ||
						(columnName == "Address1.Fax" && (details.Address1 == null || string.IsNullOrEmpty(details.Address1.Fax))) ||
						(columnName == "Address1.Email" && (details.Address1 == null || string.IsNullOrEmpty(details.Address1.Email))) ||
						(columnName == "Address1.WebAddress" && (details.Address1 == null || string.IsNullOrEmpty(details.Address1.WebAddress))) ||
						(columnName == "Address2.Phone1" && (details.Address2 == null || string.IsNullOrEmpty(details.Address2.Phone1))) ||
						(columnName == "Address2.Address" && (details.Address2 == null || string.IsNullOrEmpty(details.Address2.Address))) ||
						(columnName == "Address2.Phone2" && (details.Address2 == null || string.IsNullOrEmpty(details.Address2.Phone2))) ||
						(columnName == "Address2.Phone3" && (details.Address2 == null || string.IsNullOrEmpty(details.Address2.Phone3))) ||
						(columnName == "Address2.Fax" && (details.Address2 == null || string.IsNullOrEmpty(details.Address2.Fax))) ||
						(columnName == "Address2.Email" && (details.Address2 == null || string.IsNullOrEmpty(details.Address2.Email))) ||
						(columnName == "Address2.WebAddress" && (details.Address2 == null || string.IsNullOrEmpty(details.Address2.WebAddress))) ||
						(columnName == "Address3.Phone1" && (details.Address3 == null || string.IsNullOrEmpty(details.Address3.Phone1))) ||
						(columnName == "Address3.Address" && (details.Address3 == null || string.IsNullOrEmpty(details.Address3.Address))) ||
						(columnName == "Address3.Phone2" && (details.Address3 == null || string.IsNullOrEmpty(details.Address3.Phone2))) ||
						(columnName == "Address3.Phone3" && (details.Address3 == null || string.IsNullOrEmpty(details.Address3.Phone3))) ||
						(columnName == "Address3.Fax" && (details.Address3 == null || string.IsNullOrEmpty(details.Address3.Fax))) ||
						(columnName == "Address3.Email" && (details.Address3 == null || string.IsNullOrEmpty(details.Address3.Email))) ||
						(columnName == "Address3.WebAddress" && (details.Address3 == null || string.IsNullOrEmpty(details.Address3.WebAddress))) ||
						(columnName == "Address4.Phone1" && (details.Address4 == null || string.IsNullOrEmpty(details.Address4.Phone1))) ||
						(columnName == "Address4.Address" && (details.Address4 == null || string.IsNullOrEmpty(details.Address4.Address))) ||
						(columnName == "Address4.Phone2" && (details.Address4 == null || string.IsNullOrEmpty(details.Address4.Phone2))) ||
						(columnName == "Address4.Phone3" && (details.Address4 == null || string.IsNullOrEmpty(details.Address4.Phone3))) ||
						(columnName == "Address4.Fax" && (details.Address4 == null || string.IsNullOrEmpty(details.Address4.Fax))) ||
						(columnName == "Address4.Email" && (details.Address4 == null || string.IsNullOrEmpty(details.Address4.Email))) ||
						(columnName == "Address4.WebAddress" && (details.Address4 == null || string.IsNullOrEmpty(details.Address4.WebAddress))) ||
						(columnName == "Address5.Phone1" && (details.Address5 == null || string.IsNullOrEmpty(details.Address5.Phone1))) ||
						(columnName == "Address5.Address" && (details.Address5 == null || string.IsNullOrEmpty(details.Address5.Address))) ||
						(columnName == "Address5.Phone2" && (details.Address5 == null || string.IsNullOrEmpty(details.Address5.Phone2))) ||
						(columnName == "Address5.Phone3" && (details.Address5 == null || string.IsNullOrEmpty(details.Address5.Phone3))) ||
						(columnName == "Address5.Fax" && (details.Address5 == null || string.IsNullOrEmpty(details.Address5.Fax))) ||
						(columnName == "Address5.Email" && (details.Address5 == null || string.IsNullOrEmpty(details.Address5.Email))) ||
						(columnName == "Address5.WebAddress" && (details.Address5 == null || string.IsNullOrEmpty(details.Address5.WebAddress))) ||
						(columnName == "CardIdentifier" && string.IsNullOrEmpty(details.CardIdentifier)) ||
						(columnName == "CustomList1" && string.IsNullOrEmpty(details.CustomList1)) ||
						(columnName == "CustomList2" && string.IsNullOrEmpty(details.CustomList2)) ||
						(columnName == "CustomList3" && string.IsNullOrEmpty(details.CustomList3)) ||
						(columnName == "CustomField1" && string.IsNullOrEmpty(details.CustomField1)) ||
						(columnName == "CustomField2" && string.IsNullOrEmpty(details.CustomField2)) ||
						(columnName == "CustomField3" && string.IsNullOrEmpty(details.CustomField3)))
					{
						return false;
					}

					return true;
				default:
					return false;
			}
		}

		/// <summary>
		/// Reacts only to a click on a data record cell; other drilldown kinds, such as group
		/// headers, return without doing anything.
		/// </summary>
		internal override void OnReportDrilldown(ReportDrilldownEventArgs drillDownArgs)
		{
			if (!(drillDownArgs.DrilldownType == DrilldownType.DataRecord && drillDownArgs is ReportDataRecordDrilldownEventArgs))
				return;

			RFCardAddressesDataModel dataModel;
			string columnName;

			// GetDrilldownCellDetails supplies the column name and the row; when it reports
			// failure, nothing is opened.
			if (!GetDrilldownCellDetails(drillDownArgs, out columnName, out dataModel))
				return;

			// The enabling rule is applied again, so a click on an empty or unlisted cell opens
			// nothing.
			if (!IsCellDrilldownEnable(columnName, dataModel))
				return;

			// The six custom list and custom field columns go to the card's custom fields page.
			// Every other enabled column goes to the card's details page, including phones,
			// addresses, emails and CardIdentifier.
			if (columnName == "CustomList1" || columnName == "CustomList2" || columnName == "CustomList3" || columnName == "CustomField1" || columnName == "CustomField2" || columnName == "CustomField3")
			{
				// Opens the card by its Id and card type, directly on the custom fields section.
				RFDataViewModelFactory.ShowCardDetailUIView(dataModel.Id, dataModel.CrdType, CardDetailType.CustomFields);
			}

			else
			{
				UIViewType uiType = UIViewType.CardClass;

				// Opens the card class window for this row's model type in update mode, passing
				// the card type and the Details section as extra view parameters.
				RFDataViewModelFactory.ShowUIWindow(uiType, dataModel.GetType(), dataModel.Id, EditMode.Update, dataModel.CrdType, CardDetailType.Details);
			}
		}
	}
}
