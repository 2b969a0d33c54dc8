// Stand-in of Xamarin.Android: the namespaces that MainActivity.cs and Service.cs import and that
// hold nothing they use.
namespace Android.Runtime { }
namespace Android.Views { }
namespace Android.Widget { }
namespace Android.Hardware.Usb { }
