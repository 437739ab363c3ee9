// Stand-in for FFImageLoading's Android CachedImageRenderer: nothing is rendered here, so Init, which
// registers the renderer on a device, does nothing.
namespace FFImageLoading.Forms.Droid
{
    public class CachedImageRenderer
    {
        public static void Init(bool? enableFastRenderer)
        {
        }
    }
}
