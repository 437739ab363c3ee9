// Stand-in for FFImageLoading.Svg.Forms' SvgCachedImage (package not served): a plain Image in place of the
// SVG renderer; its Source is set from a file name as any Image's is.
using Xamarin.Forms;

namespace FFImageLoading.Svg.Forms
{
    public class SvgCachedImage : Image
    {
    }
}
