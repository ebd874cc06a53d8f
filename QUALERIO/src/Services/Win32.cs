namespace QUALERIO
{
    using System.Runtime.InteropServices;

    /// <summary>Win32 types of the layered-window calls in Services.NativeMethods.</summary>
    internal static class Win32
    {
        internal enum Bool
        {
            False = 0,
            True
        }

        [StructLayout(LayoutKind.Sequential)]
        internal struct Point
        {
            internal int x;
            internal int y;

            internal Point(int x, int y)
            {
                this.x = x;
                this.y = y;
            }
        }

        [StructLayout(LayoutKind.Sequential)]
        internal struct Size
        {
            internal int cx;
            internal int cy;

            internal Size(int cx, int cy)
            {
                this.cx = cx;
                this.cy = cy;
            }
        }

        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        internal struct BLENDFUNCTION
        {
            internal byte BlendOp;
            internal byte BlendFlags;
            internal byte SourceConstantAlpha;
            internal byte AlphaFormat;
        }
    }
}
