// Stand-in for the host's form data models (VALNEVIK.Huxley.RF.Data.Models.FormsDataModels.Base).
using VALNEVIK.Huxley.RF.API.Core.ViewModels;

namespace VALNEVIK.Huxley.RF.Data.Models.FormsDataModels.Base
{
    /// <summary>Base of the data models of forms.</summary>
    public class FormBaseModel : IRFDataModel
    {
        public int Id { get; set; }
    }
}
