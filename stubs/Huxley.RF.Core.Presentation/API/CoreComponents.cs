// Stand-in for the host's RF API presentation components (VALNEVIK.Huxley.RF.API.Core.Presentation.Components).
using VALNEVIK.Huxley.RF.API.Core.Views;

namespace VALNEVIK.Huxley.RF.API.Core.Presentation.Components
{
    /// <summary>A control placed on a report layout.</summary>
    public interface IRFControl
    {
        string RFControlId { get; }
    }

    /// <summary>A component the user can select on the design surface.</summary>
    public interface ISelectableComponent
    {
    }

    /// <summary>A component that follows the view mode of the report.</summary>
    public interface IDesignComponent
    {
        ViewMode Mode { get; set; }
    }
}
