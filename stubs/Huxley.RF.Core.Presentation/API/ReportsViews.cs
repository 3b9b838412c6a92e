// Stand-in for the host's report view contracts (VALNEVIK.Huxley.RF.API.Reports.Views).
namespace VALNEVIK.Huxley.RF.API.Reports.Views
{
    public interface IReportView
    {
    }

    public interface INonTableReportView
    {
    }

    public interface INonTableBasedReportView
    {
    }
}
