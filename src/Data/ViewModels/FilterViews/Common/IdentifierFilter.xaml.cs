/*
 * Wraps the text box tbIdentifier as a report filter that always validates. Blank text counts as
 * no filter, and Identifier passes it through DefaultWhenBlank(null).
 */
using System.Windows.Controls;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels.AdditionalFilters;
using VALNEVIK.Huxley.Utilities;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common
{
    public partial class IdentifierFilter : IFilterSetControl
    {
        public enum MappingKeys
        {
            Identifier
        }
        public IdentifierFilter()
        {
            InitializeComponent();
        }

        public bool Validate()
        {
            return true;
        }

        public bool HasFilters
        {
            get { return !tbIdentifier.Text.IsBlank(); }
        }

        [FieldMapper(MappingKeys.Identifier)]
        public string Identifier
        {
            get { return tbIdentifier.Text.DefaultWhenBlank(null); }
            set { tbIdentifier.Text = value; }
        }
    }
}
