// Stand-in for host and third-party namespaces that the module's using lines and XAML xmlns name
// but whose types it does not use; each exists here only so that those lines resolve.
namespace Huxley.UI.Controls { }
namespace Huxley.UI.Helpers { }
namespace Huxley.UI.Framework { }
namespace Xceed.Wpf.Toolkit { }
namespace VALNEVIK.Huxley.RF.Core.Controls { }
namespace VALNEVIK.Huxley.RF.Core.Controls.Calendar { }
