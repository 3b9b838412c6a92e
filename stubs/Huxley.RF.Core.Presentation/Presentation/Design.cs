// Stand-in for the host's design surface (VALNEVIK.Huxley.RF.Core.Presentation.Design).
using System.Windows.Controls;

namespace VALNEVIK.Huxley.RF.Core.Presentation.Design
{
    /// <summary>Grid that hosts a print preview or a design surface.</summary>
    public class RFSurfaceGrid : Grid
    {
        public virtual bool CanZoom
        {
            get { return false; }
        }
    }
}
