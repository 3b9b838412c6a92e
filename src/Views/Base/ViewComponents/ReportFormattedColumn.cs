/*
 * Base class for columns whose binding gets a TFmt converter. On the first Binding assignment
 * only, a Binding with no converter is made OneWay, given a new TFmt and passed to
 * InitConverterParameters so subclasses can set parameters.
 */
using System.Windows;
using System.Windows.Data;
using VALNEVIK.Huxley.RF.Core.Services.Data;

namespace VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents;

public abstract class ReportFormattedColumn<TFmt> : ReportColumn
    where TFmt : IBaseConverter, new()
{
    private bool _binding1StSetMark;

    protected ReportFormattedColumn()
    {
        // DefaultSettings is a virtual call from the base constructor, so subclass overrides run
        // before the subclass's own constructor body.
        OnInit();
    }

    private void OnInit() { DefaultSettings(); }

    protected virtual void DefaultSettings()
    {
    }

    public override BindingBase Binding
    {
        get { return base.Binding; }
        set
        {
            if (!_binding1StSetMark)
            {
                // The flag is set even when the value is not a Binding or already has a converter,
                // so only the very first assignment is ever examined.
                _binding1StSetMark = true; //.. 设置过，用于防止下次Binding值修改后的非真正修改意义的setter
                if (value is Binding)
                {
                    Binding valnevik = value as Binding;
                    if (valnevik.Converter == null)
                    {
                        valnevik.Mode = BindingMode.OneWay;
                        valnevik.Converter = new TFmt();
                        // Subclass properties are read at this moment, so any that feed the
                        // converter parameter must be set before Binding to take effect.
                        InitConverterParameters(valnevik);
                    }
                }
            }
            base.Binding = value;
        }
    }

    protected virtual void InitConverterParameters(Binding b)
    {
    }
}
