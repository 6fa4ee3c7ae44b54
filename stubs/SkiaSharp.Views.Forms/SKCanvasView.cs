// Stand-in for SkiaSharp.Views.Forms (not served here): a Xamarin.Forms view that paints through
// PaintSurface on a real SkiaSharp surface of its laid-out size, when it gets a size and on
// InvalidateSurface. The phone stand-in draws its last surface into screen captures.
using System;
using Xamarin.Forms;

namespace SkiaSharp.Views.Forms
{
    public class SKPaintSurfaceEventArgs : EventArgs
    {
        public SKPaintSurfaceEventArgs(SKSurface surface, SKImageInfo info)
        {
            Surface = surface;
            Info = info;
        }

        public SKSurface Surface { get; }
        public SKImageInfo Info { get; }
    }

    public class SKCanvasView : View
    {
        public event EventHandler<SKPaintSurfaceEventArgs> PaintSurface;

        // What the last paint drew, for the phone's screen capture.
        public SKImage Snapshot { get; private set; }

        public void InvalidateSurface()
        {
            int width = (int)Width, height = (int)Height;
            if (width <= 0 || height <= 0)
                return;
            var info = new SKImageInfo(width, height);
            using (var surface = SKSurface.Create(info))
            {
                PaintSurface?.Invoke(this, new SKPaintSurfaceEventArgs(surface, info));
                Snapshot?.Dispose();
                Snapshot = surface.Snapshot();
            }
        }

        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);
            InvalidateSurface();
        }
    }
}
