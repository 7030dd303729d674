using System;
using System.Collections;
using System.Collections.Generic;

namespace Zenlelio.WELVIREL.Values
{
    /// <summary>
    /// Represents a collection of <see cref="NamedValue"/> objects.
    /// </summary>
    public sealed class NamedValues : IReadOnlyCollection<NamedValue>
    {
        /// <summary>
        /// The collection is wrapped, not copied, so later changes to it show through this object.
        /// </summary>
        internal NamedValues(NamedValueCollection namedValues) => this._NamedValues = namedValues;
        /// <summary>
        /// Represents a read-only <see cref="NamedValues"/> without any entries.
        /// </summary>
        public static NamedValues Empty = new NamedValues(new NamedValueCollection());
        /// <summary>
        /// Gets the number of name/value pairs in the <see cref="NamedValues"/>.
        /// </summary>
        public Int32 Count => this._NamedValues.Count;
        /// <summary>
        /// Represents the value associated with the <paramref name="Name"/>.
        /// </summary>
        /// <param name="Name">The name to locate.</param>
        /// <returns>
        /// The <see cref="Value"/> associated with the <paramref name="Name"/>;
        /// otherwise <see langword="null"/>.
        /// </returns>
        /// <exception cref="NotSupportedException">On a set, as the view is read-only.</exception>
        public Value this[Name Name] { get => this._NamedValues[Name]; set => throw new NotSupportedException("The named values are read-only."); }
        /// <summary>
        /// Retrieves the <see cref="NamedValue"/> associated with the given <paramref name="name"/>.
        /// </summary>
        /// <param name="name">The name to locate.</param>
        /// <param name="value">
        /// When this method returns, one of the following is <see langword="true"/>:
        /// <para/>
        /// <list type="bullet">
        /// <item><description>
        /// the given <see cref="Name"/> was located and the
        /// <see cref="Value"/> stored at <paramref name="value"/>.
        /// </description></item>
        /// <item><description>
        /// the both <paramref name="name"/> and <paramref name="value"/>
        /// are <see langword="null"/>
        /// </description></item>
        /// </list>
        /// </param>
        /// <returns>
        /// <see langword="true"/> when the <see cref="NamedValue.Name"/>
        /// is located; otherwise <see langword="false"/>.
        /// </returns>
        public Boolean TryGetValue(Name name, out Value value) => this._NamedValues.TryGetValue(name, out value);
        /// <summary>
        /// Determines whether a given <see cref="NamedValue"/> is in
        /// the <see cref="NamedValues"/>.
        /// </summary>
        /// <param name="value">The named value to locate.</param>
        /// <returns>
        /// <see langword="true"/> when the <see cref="NamedValue"/> is found;
        /// otherwise <see langword="false"/>.
        /// </returns>
        public Boolean Contains(NamedValue value) => this._NamedValues.Contains(value);
        /// <summary>
        /// Enumeration order and duplicate handling are those of the wrapped NamedValueCollection.
        /// </summary>
        public IEnumerator<NamedValue> GetEnumerator() => _NamedValues.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => this.GetEnumerator();
        private readonly NamedValueCollection _NamedValues;
    }
}
