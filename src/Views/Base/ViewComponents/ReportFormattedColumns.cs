/*
 * Concrete formatted columns that pair each converter with a layout: currency, quantity, date and
 * percentage columns are right-aligned, and the enum column keeps the default alignment. The
 * currency column also passes its decimal digits as the converter parameter.
 */
using VALNEVIK.Huxley.RF.Core.Services.Data;

namespace VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents;

public class ReportCurrencyColumn : ReportFormattedColumn<CurrencyConverter>
{
    protected override void DefaultSettings()
    {
        ContentAlignment = System.Windows.HorizontalAlignment.Right;
    }

    /// <summary>
    /// 是否显示负号
    /// </summary>
    public bool ShowNegetiveSign
    {
        get;
        set;
    }

    /// <summary>
    /// 小数位数
    /// </summary>
    public int? DecimalDigit
    {
        get;
        set;
    }

    protected override void InitConverterParameters(System.Windows.Data.Binding b)
    {
        // This runs only on the first Binding assignment. DecimalDigit 2 gives ConverterParameter
        // "2", and a null DecimalDigit leaves the parameter as it was.
        if (DecimalDigit.HasValue)
        {
            b.ConverterParameter = DecimalDigit.Value.ToString();
        }

        base.InitConverterParameters(b);
    }
}

public class ReportQuantityColumn : ReportFormattedColumn<QuantityConverter>
{
    protected override void DefaultSettings()
    {
        ContentAlignment = System.Windows.HorizontalAlignment.Right;
    }
}

public class ReportDateColumn : ReportFormattedColumn<DateConverter>
{
    protected override void DefaultSettings()
    {
        ContentAlignment = System.Windows.HorizontalAlignment.Right;
    }
}

public class ReportPercentageColumn : ReportFormattedColumn<PercentageConverter>
{
    protected override void DefaultSettings()
    {
        ContentAlignment = System.Windows.HorizontalAlignment.Right;
    }
}

public class ReportEnumColumn : ReportFormattedColumn<EnumConverter>
{
}
