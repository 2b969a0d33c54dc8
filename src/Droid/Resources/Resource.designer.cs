// What the Android build makes from Resources/ (ids as Debian's aapt assigns them from this
// folder), for the members the app uses.
namespace LORDEREL.Droid
{
    public partial class Resource
    {
        public partial class Layout
        {
            public const int Tabbar = 0x7f040000;
            public const int Toolbar = 0x7f040001;
        }
    }
}
