/*
 * Fixed, read-only, auto-width column bound to the P13Mark property of RFDataModel; the user
 * cannot hide, reorder, resize or sort it.
 */
using System.Windows.Controls;
using System.Windows.Data;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Base;
using VALNEVIK.Huxley.Utilities.Reflection;
using System;

namespace VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents;

public class ReportP13Column : ReportColumn
{
    private static string _p13MarkFieldName;

    public ReportP13Column()
    {
        OnInit();
    }

    private void OnInit()
    {
        CanUserHide = false;
        CanUserReorder = false;
        CanUserResize = false;
        CanUserSort = false;
        IsReadOnly = true;
        Binding = new Binding(P13MarkFieldName);
        Width = DataGridLength.Auto;
    }

    public static string P13MarkFieldName
    {
        get
        {
            // The property name comes from the P13Mark member expression once and is cached in a
            // static field shared by all instances.
            return _p13MarkFieldName ??
                   (_p13MarkFieldName = ObjectDescriber.GetName<RFDataModel,
                       String>(type => type.P13Mark));
        }
    }
}
