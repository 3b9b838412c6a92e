using System.Windows;

namespace VALNEVIK.Huxley.RF.Reports.ViewModels.Base
{
    /// <summary>
    /// Print scale given as a percentage: Width and Height are the factors (50 % gives 0.5), and
    /// Scale applies them to a page size.
    /// </summary>
    public class Scaling
    {
        /// <summary>
        /// Percentage of a factor of 1.
        /// </summary>
        public const int Multiplier = 100;

        public Scaling(int percentage)
        {
            Width = (double)percentage / Multiplier;
            Height = (double)percentage / Multiplier;
        }

        public double Width { get; private set; }

        public double Height { get; private set; }

        public Size Scale(Size size)
        {
            return new Size(size.Width * Width, size.Height * Height);
        }
    }
}
