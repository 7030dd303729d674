using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Linq;
using System.Runtime.CompilerServices;
using Microsoft.Win32;
using System.Windows.Forms;

namespace Zenlelio.WELVIREL.Core
{
    /// <summary>
    /// Generic class that provides a flyweight implementation for checking if an specific enum type contains a value.
    /// </summary>
    /// <typeparam name="T">The enum type to check against.</typeparam>
    public class EnumSet<T>
    {
        /// <summary>
        /// The map cache is static per closed type EnumSet&lt;T&gt; and not guarded by a lock, so
        /// concurrent first calls for a new S can race on the dictionary.
        /// </summary>
        static readonly Dictionary<Type, Dictionary<System.Enum, bool>> _EnumMaps =
            new Dictionary<Type, Dictionary<System.Enum, bool>>();

        private static Dictionary<System.Enum, bool> GenerateResultMap<S>()
        {
            var _enum_values = typeof(S).GetEnumValues();
            var _enum_map =
                new Dictionary<System.Enum, bool>(_enum_values.Length);

            foreach (var _value in _enum_values)
                if (!_enum_map.ContainsKey((System.Enum)_value))
                {
                    var _result = false;

                    // Values are compared as int, so both enums must have an int-compatible
                    // underlying type or the unboxing cast throws.
                    foreach (var _value2 in typeof(T).GetEnumValues())
                        if (((int)_value2).Equals((int)_value))
                        {
                            _result = true;
                            break;
                        }

                    // Duplicate-valued members of S map to the same key, so the ContainsKey check
                    // keeps Add from throwing.
                    _enum_map.Add((System.Enum)_value, _result);
                }

            return _enum_map;
        }

        /// <summary>
        ///     Tells if an enum type contains a specific value.
        /// </summary>
        /// <typeparam name="S">The type of the value to check against.</typeparam>
        /// <param name="s">The value to check.</param>
        /// <returns>
        ///     True if <typeparamref name="T" /> contains a constant with the value
        ///     <paramref name="s" />.
        /// </returns>
        public static bool Contains<S>(S s)
        {
            if (!_EnumMaps.ContainsKey(typeof(S)))
                _EnumMaps.Add(typeof(S), GenerateResultMap<S>());
            // A value of S that is not a declared member, such as a combined flag, is not in the
            // map and throws KeyNotFoundException.
            return _EnumMaps[typeof(S)][(System.Enum)(object)s];
        }
    }

    /// <summary>
    ///     This class provides a mechanism for connecting/disconnecting event handler delegate from an event source by ref
    ///     counting.
    ///     Typically, this class is to be put into a property that also provides the ability to get the current
    ///     connection/disconnection.
    ///     Disconnecting an non-connected instance of it, or connecting a connected one, simply has no effect.
    /// </summary>
    /// <example>
    ///     See <see cref="LocalizedResourceReader.LoRe.UICultureChanged" /> for an example that makes uses of this
    ///     class.
    ///     Check the following posts for reasons of writing it that way:
    ///     http://stackoverflow.com/questions/2268066/best-way-to-reflect-an-events-subscription-state
    ///     http://stackoverflow.com/questions/755682/determining-if-there-are-event-subscribers-in-c-sharp
    /// </example>
    public class EventConnector
    {
        public enum EventAction
        {
            None,
            Connect,
            Disconnect
        }

        public delegate void ConnectionDelegate(bool connect);

        private ConnectionDelegate _ConnectionHandler;

        /// <summary>
        /// Counts nested Connect calls; the handler fires only on the 0 to 1 and 1 to 0
        /// transitions.
        /// </summary>
        private int _Connected;

        public EventConnector(ConnectionDelegate connectionHandler)
            : this(EventAction.None, connectionHandler)
        {
        }

        public EventConnector(EventAction action, ConnectionDelegate connectionHandler)
        {
            _ConnectionHandler = connectionHandler;
            Execute(action);
        }

        private void Execute(EventAction action)
        {
            if (action == EventAction.Connect)
                Connect();
            else if (action == EventAction.Disconnect)
                Disconnect();
        }

        public void Connect()
        {
            if (_Connected == 0)
                _ConnectionHandler(true);

            _Connected++;
        }

        public void Disconnect()
        {
            // Disconnect always decrements, so an extra Disconnect drives the count negative and
            // the next Connect will not call the handler until the count returns to 0.
            if (_Connected == 1)
                _ConnectionHandler(false);

            _Connected--;
        }

        public ConnectorHelper TemporaryConnect()
        {
            return new ConnectorHelper(this, EventAction.Connect);
        }

        public ConnectorHelper TemporaryDisconnect()
        {
            return new ConnectorHelper(this, EventAction.Disconnect);
        }

        public class ConnectorHelper : IDisposable
        {
            private EventConnector _Connector;
            private EventAction _CloseAction;

            public ConnectorHelper(EventConnector connector, EventAction action)
            {
                _Connector = connector;
                // Disposing the helper runs the opposite action, so a using block restores the
                // previous count.
                _CloseAction = action == EventAction.Connect ? EventAction.Disconnect : EventAction.Connect;

                _Connector.Execute(action);
            }

            public void Dispose()
            {
                _Connector.Execute(_CloseAction);
            }
        }
    }

    public class TypeIterationFilter<T> : IEnumerable<T>
    {
        IEnumerable _Container;

        public TypeIterationFilter(IEnumerable container)
        {
            _Container = container;
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public IEnumerator<T> GetEnumerator()
        {
            var _container_iterator = _Container.GetEnumerator();
            var _Valid = true;
            while (true)
            {
                while ((_Valid = _container_iterator.MoveNext()) && !(_container_iterator.Current is T)) ;

                if (!_Valid) break;

                yield return (T)_container_iterator.Current;
            }
        }
    }

    public class ImageEqualityComparer : EqualityComparer<Image>
    {
        public override bool Equals(Image i1, Image i2)
        {
            // Equality is based only on the hash, so two different images with colliding hashes
            // count as equal.
            return GetHashCode(i1) == GetHashCode(i2);
        }

        public override int GetHashCode(Image image)
        {
            System.Drawing.ImageConverter _converter = new System.Drawing.ImageConverter();
            //Convert Image to byte[]
            // ImageConverter serializes the image to bytes, so the hash covers the encoded data,
            // not only the pixels.
            byte[] imgbytes = (byte[])_converter.ConvertTo(image, typeof(byte[]));

            int fnv1aHash = 216613626;
            for(int i = 0; i < imgbytes.Length; i++)
                fnv1aHash = unchecked((fnv1aHash ^ imgbytes[i])*16777619);

            // The extra shift and add steps spread the bits of the FNV-style result; all
            // arithmetic wraps on overflow.
            fnv1aHash = unchecked(fnv1aHash + (fnv1aHash << 13));
            fnv1aHash ^= fnv1aHash >> 7;
            fnv1aHash = unchecked(fnv1aHash + (fnv1aHash << 3));
            fnv1aHash ^= fnv1aHash >> 17;
            fnv1aHash = unchecked(fnv1aHash + (fnv1aHash << 5));

            return fnv1aHash;
        }
    }

    /// <summary>
    /// Provides access to localized strings in the application.
    /// </summary>
    public class LocalizationProvider
    {
        #region Constructor & Destructor
        public LocalizationProvider()
        {
            _Handler = DefaultHandler;
        }

        public LocalizationProvider(LocalizationHandler localize)
        {
            _Handler = localize;
        }
        #endregion

        #region Operations

        #region Public

        /// <summary>
        /// Translates a string from an indexing value or a given string.
        /// </summary>
        /// <param name="key">The key to lookup a localized string with.</param>
        /// <returns>The localized string. Will be the given string if no localized string is found.</returns>
        public string Localize(string key)
        {
            var _localized = _Handler(key);
            // A handler returning null falls back to the key itself, so Localize never returns
            // null for a non-null key.
            if (_localized == null)
                _localized = key;
            return _localized;
        }
        #endregion

        #region Private

        string DefaultHandler(string key)
        {
            return key;
        }
        #endregion
        #endregion

        #region Member variables

        private LocalizationHandler _Handler;
        #endregion
        #region Delegates

        public delegate string LocalizationHandler(string key);
        #endregion

    }
    /// <summary>
    /// Describes a string transformation.
    /// </summary>
    public sealed class NameTransformation
    {
        private interface INameTransformation
        {
            string Pattern { get; }
            string Replacement { get; }

            string Transform(string source);
        }

        private sealed class WildcardsTransformation : INameTransformation
        {
            readonly string _Pattern;
            readonly string _Replacement;

            public WildcardsTransformation(string sourcePattern, string targetPattern)
            {
                _Pattern = sourcePattern;
                _Replacement = targetPattern;
            }

            public string Pattern { get { return _Pattern; } }
            public string Replacement { get { return _Replacement; } }

            public string Transform(string source)
            {
                // The pattern is rebuilt on every call; for example "*-IGES.*" becomes
                // "^(?<s1>.*)-IGES\.(?<s2>.*)$".
                var _pattern = CreatePattern(_Pattern);
                var _replacement = CreateReplacement(_Replacement);
                return Regex.Replace(source, _pattern, _replacement);
            }

            private string CreatePattern(string s)
            {
                // The source pattern is escaped first, so only '?' and '*' act as wildcards and
                // other characters, such as '.', match themselves.
                var _output = Regex.Escape(s);
                _output = _output.Replace("\\?", "(?<q>.)");
                _output = _output.Replace("\\*", "(?<s>.*)");

                // Each wildcard gets its own numbered group, q1, q2 and s1, s2, so the replacement
                // can refer to them in order.
                _output = InsertGroupNumbers(_output, "?<q");
                return string.Format("^{0}{1}", InsertGroupNumbers(_output, "?<s"), "$");
            }

            private string InsertGroupNumbers(string input, string query)
            {
                var _output = input;
                var _idx = _output.IndexOf(query);
                var _GroupNumber = 1;
                while (_idx > -1)
                {
                    // The search resumes after the inserted number so the same occurrence is not
                    // numbered twice.
                    _idx += query.Length;
                    _output = _output.Insert(_idx, _GroupNumber.ToString());
                    _GroupNumber++;
                    _idx = _output.IndexOf(query, _idx);
                }
                return _output;
            }

            private string CreateReplacement(string s)
            {
                var _outPut = s;
                // Each '?' and '*' in the target picks the next captured character or run from the
                // source in order; for example "*_IGS.*" becomes "${s1}_IGS.${s2}".
                _outPut = _outPut.Replace("?", "${q}");
                _outPut = _outPut.Replace("*", "${s}");
                _outPut = InsertGroupNumbers(_outPut, "${s");
                _outPut = InsertGroupNumbers(_outPut, "${q");
                return _outPut;
            }
        }

        private sealed class RegExTransformation : INameTransformation
        {
            readonly string _Pattern;
            IReadOnlyDictionary<string, string> _ReplacementDictionary;
            MatchEvaluator _Evaluator;

            public RegExTransformation(string pattern, IReadOnlyDictionary<string, string>replacementDictionary)
            {
                _Pattern = pattern;
                _ReplacementDictionary = replacementDictionary;
                _Evaluator = (match) => ComputeReplacement(match, _ReplacementDictionary);
            }

            public string Pattern { get { return _Pattern; } }
            public IReadOnlyDictionary<string, string> ReplacementDictionary { get { return _ReplacementDictionary; } }
            public string Replacement
            {
                get
                {
                    string _Result;
                    // Replacement is the dictionary entry whose key equals the whole pattern, or
                    // empty when there is none.
                    if(ReplacementDictionary.TryGetValue(Pattern, out _Result))
                        return _Result;
                    return string.Empty;
                }
            }

            public string Transform(string source)
            {
                return Regex.Replace(source, _Pattern, _Evaluator);
            }

            private string ComputeReplacement(Match match, IReadOnlyDictionary<string, string> replacementDictionary)
            {
                if(match.Success)
                {
                    string _Result;
                    if(replacementDictionary.TryGetValue(match.Value, out _Result))
                        return _Result;
                    // Matches without a dictionary entry are left unchanged.
                    return match.Value;
                }
                return string.Empty;
            }
        }

        /// <summary>
        /// Identity transformation. Does not change source names.
        /// </summary>
        public static readonly NameTransformation IdentityTransformation = FromWildcards("*", "*");
        /*
        ("SourcePattern", "TargetPattern")
        (Pattern 1, Pattern 2)
        (M&G-Sensor-EG.*, M&G-Sensor-BR.*)                  M&G-Sensor-EG.igs → M&G-Sensor-BR.igs
        (M&G-Sensor-EG.?gs, *_M&G-Sensor-BR)                M&G-Sensor-EG.igs → M&G-Sensor-EG.igs_M&G-Sensor-BR
        (???-Sensor-EG.*, ?Sensor-BR?*)                     M&G-Sensor-EG.igs → MSensor-BRG-.igs
        (*-IGES.*, *_IGS.*)                                 M&G-Sensor-EG.igs → M&G-Sensor-EG_IGS.igs
        (*-*G.*, *-*GES.*)                                  M&G-Sensor-EG.igs → M&G-Sensor-EGES.igs
        */
        /// <summary>
        /// The constructor based on wildcards.
        /// </summary>
        /// <remarks>
        /// <list type="table">
        /// <listheader><term scope="col">SourcePattern</term><description scope="col">TargetPattern</description></listheader>
        /// <item><term>(Pattern 1</term><description>Pattern 2)</description></item>
        /// <item>
        /// <term>(M&G-Sensor-EG.*</term>
        /// <description>M&G-Sensor-BR.*)  M&G-Sensor-EG.igs → M&G-Sensor-BR.igs</description>
        /// </item>
        /// <item>
        /// <term>(M&G-Sensor-EG.?gs</term>
        /// <description>*_M&G-Sensor-BR)   M&G-Sensor-EG.igs → M&G-Sensor-EG.igs_M&G-Sensor-BR</description>
        /// </item>
        /// <item>
        /// <term>(???-Sensor-EG.*</term>
        /// <description>?Sensor-BR?*)      M&G-Sensor-EG.igs → MSensor-BRG-.igs</description>
        /// </item>
        /// <item>
        /// <term>(*-IGES.*</term>
        /// <description>*_IGS.*)           M&G-Sensor-EG.igs → M&G-Sensor-EG_IGS.igs</description>
        /// </item>
        /// <item>
        /// <term>(*-*G.*</term>
        /// <description>*-*GES.*)          M&G-Sensor-EG.igs → M&G-Sensor-EGES.igs</description>
        /// </item>
        /// </list>
        /// </remarks>
        /// <param name="sourcePattern">The source pattern to be replaced.</param>
        /// <param name="targetPattern">The string to replace with.</param>
        /// <returns>The resulting <see cref="NameTransformation"/>.</returns>
        public static NameTransformation FromWildcards(string sourcePattern, string targetPattern)
        {
            return new NameTransformation(new WildcardsTransformation(sourcePattern, targetPattern));
        }

        /// <summary>
        /// The constructor based on regular expressions replacements.
        /// </summary>
        /// <param name="pattern">The pattern to be replaced.</param>
        /// <param name="replacementDictionary">A dictionary that describes strings to be replaced with.</param>
        /// <returns>The resulting <see cref="NameTransformation"/>.</returns>
        public static NameTransformation FromRegEx(string pattern, IReadOnlyDictionary<string, string> replacementDictionary)
        {
            return new NameTransformation(new RegExTransformation(pattern, replacementDictionary));
        }

        private NameTransformation(INameTransformation transformation)
        {
            if(transformation == null)
                throw new ArgumentNullException("transformation");

            _Transformation = transformation;
        }

        /// <summary>
        /// The assigned source expression.
        /// </summary>
        public string From { get { return _Transformation.Pattern; } }
        /// <summary>
        /// The assigned replacement expression.
        /// </summary>
        public string To { get { return _Transformation.Replacement; } }

        /// <summary>
        /// Perfoms the transformation to a source <see cref="string"/>.
        /// </summary>
        /// <param name="transformation">The transformation to perform.</param>
        /// <param name="source">The source to be transformed.</param>
        /// <returns>The transformed source.</returns>
        public static string operator *(NameTransformation transformation, string source)
        {
            return transformation._Transformation.Transform(source);
        }

        /// <summary>
        /// The concrete <see cref="INameTransformation"/>.
        /// </summary>
        private INameTransformation _Transformation;
    }
}
