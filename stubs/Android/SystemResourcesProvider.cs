// Stand-in of Forms' Android system resources: the system styles a Forms app starts with, none here.
using Xamarin.Forms.Internals;

namespace Xamarin.Forms.Platform.Android
{
    class SystemResourcesProvider : ISystemResourcesProvider
    {
        public IResourceDictionary GetSystemResources() => new ResourceDictionary();
    }
}
