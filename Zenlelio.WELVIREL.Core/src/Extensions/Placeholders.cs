namespace Zenlelio.WELVIREL.Extensions
{
    /// <summary>
    /// Markers for the arguments that <see cref="BindExtensions"/> leaves open; pass _1, _2 or _3
    /// in the place of the argument.
    /// </summary>
    public static class Placeholders
    {
        public sealed class Argument1 { }
        public sealed class Argument2 { }
        public sealed class Argument3 { }

        public static readonly Argument1 _1 = new Argument1();
        public static readonly Argument2 _2 = new Argument2();
        public static readonly Argument3 _3 = new Argument3();
    }
}
