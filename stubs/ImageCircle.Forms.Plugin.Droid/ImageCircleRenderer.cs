// Stand-in for ImageCircle's Android ImageCircleRenderer: nothing is rendered here, so Init, which
// registers the renderer on a device, does nothing.
namespace ImageCircle.Forms.Plugin.Droid
{
    public class ImageCircleRenderer
    {
        public static void Init()
        {
        }
    }
}
