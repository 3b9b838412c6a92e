// Stand-in for the host's enumerations in VALNEVIK.Huxley.RF.API.Core.Commands.

namespace VALNEVIK.Huxley.RF.API.Core.Commands
{
    public enum RFRibbonCommandName
    {
        SortReportData,
        PrintViewChangeLength,
        FormatPageNumbers,
        ShowHideRowShading,
        Print,
    }
}
