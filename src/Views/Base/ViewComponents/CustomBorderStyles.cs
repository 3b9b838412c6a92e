using System;

namespace VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents
{
    /// <summary>
    /// Border of a group header or footer. StyleHelper reads the level digit after "Level" to pick
    /// the ReportGroupLevel{n}BorderStyle and the rest of the name as a <see cref="CustomBorderExStyles"/>.
    /// </summary>
    public enum CustomBorderStyles
    {
        None,
        Level1,
        Level1Top,
        Level1Bottom,
        Level2,
        Level2Top,
        Level2Bottom,
        Level3,
        Level3Top,
        Level3Bottom,
        Level4,
        Level4Top,
        Level4Bottom,
    }

    /// <summary>
    /// Keeps only one edge of a level border: Top drops the bottom edge, Bottom drops the top edge.
    /// </summary>
    [Flags]
    public enum CustomBorderExStyles
    {
        None = 0,
        Top = 1,
        Bottom = 2,
    }
}
