// Stand-in for WPF's System.Windows.Media.Color (PresentationCore), which Mono lacks: only the members
// that the core's colour string converter calls, so that its converter table loads under Mono.
namespace System.Windows.Media
{
    public struct Color
    {
        public byte A { get; private set; }
        public byte R { get; private set; }
        public byte G { get; private set; }
        public byte B { get; private set; }

        public static Color FromArgb(byte a, byte r, byte g, byte b) => new Color { A = a, R = r, G = g, B = b };
    }
}
