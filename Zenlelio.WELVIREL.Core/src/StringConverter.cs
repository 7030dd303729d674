namespace Zenlelio.WELVIREL {
  using System;
  using System.Globalization;

  /// <summary>
  /// The <see cref="StringConverter"/> class provides facilities to convert 
  /// strings to application specific types.
  /// </summary>
  /// <remarks>
  /// Derived must implement this class to convert strings into various types
  /// an to convert the types back to strings.
  /// 
  /// To simplify the implementation of those conversions derived classes can
  /// use one of the following two options. 
  /// Option I: A generic converter is provided by <see cref="StringConverter{T}"/>.
  /// Option II.: Implementing a static converter <see cref="Modelbase.StaticConverter}"/>
  /// </remarks>
  /// <example>
  /// Suppose to generate a converter from points in the form (x,y) to strings
  /// <code>
  /// public class SimplePointConverter : StringConverter
  /// {
  ///   public override object FromString(string s)
  ///   {
  ///     string[] comp = s.Split(",");
  ///
  ///     return new Point(
  ///       double.Parse(comp[0]),
  ///       double.Parse(comp[1]));
  ///   }
  /// }
  /// </code>
  /// </example>
  public abstract class StringConverter {
    #region Public Methods and Operators
    /// <summary>
    /// Converts a string to a typed object.
    /// </summary>
    /// <param name="s">
    /// The string to convert to an object.
    /// </param>
    /// <returns>
    /// The converted object created from the string.
    /// </returns>
    public abstract object FromString(string s);

    /// <summary>
    /// Returns a invariant culture based string represenatation from the given object.
    /// </summary>
    /// <param name="obj">The object to create a string from.</param>
    /// <returns>The invariant culture based string representing the given object.</returns>
    /// <remarks>The current implementation handles all objects implementing IFormattable and
    /// in all other cases switches back to ToString().</remarks>
    public virtual string ToString(object obj) {
      IFormattable formattable = obj as IFormattable;

      if ( formattable != null ) {
        // An empty format string gives the type's general format with invariant separators, for
        // example 1.5 and not 1,5.
        return formattable.ToString( string.Empty, CultureInfo.InvariantCulture );
      }

      // A null object throws NullReferenceException here.
      return obj.ToString();
    }
    #endregion Public Methods and Operators
  }
}
