// Stand-in for the host's RF API services (VALNEVIK.Huxley.RF.API.Core.Services).
using System.Collections.Generic;

namespace VALNEVIK.Huxley.RF.API.Core.Services
{
    /// <summary>Ribbon command service of a report window.</summary>
    public interface IRFCommandService
    {
    }

    /// <summary>Selection of components on the design surface.</summary>
    public interface IRFComponentSelectionService
    {
        IEnumerable<object> SelectedComponents();
    }
}
