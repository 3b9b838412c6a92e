using System.Windows;
using System.Windows.Data;

namespace VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents
{
	/// <summary>
	/// Provides a way to create a binding statement in code.
	/// </summary>
	public static class DataBinder
	{
		/// <summary>
		/// Dummy dependency property used for data binding.
		/// </summary>
		private static readonly DependencyProperty DummyProperty =
			DependencyProperty.RegisterAttached(
			"Dummy",
			typeof(object),
			typeof(DependencyObject),
			new UIPropertyMetadata(null));

		/// <summary>
		/// Evaluates the given expression using the given container.
		/// </summary>
		/// <param name="container">Eval expression scope.</param>
		/// <param name="expression">Expression to evaluate.</param>
		/// <returns>Expression's value.</returns>
		public static object Eval(object container, string expression)
		{
			// create the binding from the bound object to the dummy property
			Binding binding = new Binding(expression) { Source = container };

			// bind to a throw-away dependency property.
			DependencyObject obj = new DependencyObject();
			BindingOperations.SetBinding(obj, DataBinder.DummyProperty, binding);

			// return the value
			return obj.GetValue(DataBinder.DummyProperty);
		}
	}
}
