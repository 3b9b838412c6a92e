/*
 * Report workspace view model for an accounts list whose title can include an industry name. That
 * name is taken from the INDUSTRY data parameter at construction, and Name appends it when
 * present. Description stays fixed.
 */
namespace VALNEVIK.Huxley.RF.Reports.ViewModels.Accounts
{
    #region Using Directives

    using VALNEVIK.Huxley.RF.API.Core.Models;
    using VALNEVIK.Huxley.RF.API.Core.ViewModels;
    using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Accounts;
    using VALNEVIK.Huxley.RF.Reports.ViewModels.Base;
    using VALNEVIK.Huxley.RF.Reports.Views.Accounts;

    #endregion

    public class NewCompanyAccountListWorkspaceViewModel : ReportWorkspaceViewModelBase<NewCompanyAccountListView, NewCompanyAccountListDataViewModel>
    {
        private string industryName;

        public NewCompanyAccountListWorkspaceViewModel()
            : this(null, null)
        {
        }

        public NewCompanyAccountListWorkspaceViewModel(IRFServiceContext context, RFDataParameterCollection dataParameters)
            : base(context, dataParameters)
        {
            // The null check runs first, so the parameterless constructor, which passes null,
            // leaves industryName null. The stored value must be non-null for ToString to succeed.
            if (dataParameters != null && dataParameters.ContainsKey("INDUSTRY"))
            {
                this.industryName =  dataParameters["INDUSTRY"].ToString();
            }
        }

        public override string Name
        {
            get
            {
                // For example, an INDUSTRY of Retail gives "Accounts List - Retail", while a null
                // or empty name gives "Accounts List".
                if (!string.IsNullOrEmpty(industryName))
                {
                    return "Accounts List - " + industryName;
                }

                return "Accounts List";
            }
        }

        public override string Description
        {
            get { return "A listing of all accounts."; }
        }
    }
}
