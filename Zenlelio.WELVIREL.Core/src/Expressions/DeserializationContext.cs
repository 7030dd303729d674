/*
 * Tracks the parameter expressions met while an expression tree is rebuilt, keyed by name, so
 * every reference to one name resolves to the same ParameterExpression object.
 */
using System.Collections.Generic;
using System.Linq.Expressions;

namespace Zenlelio.WELVIREL.Expressions
{
    public class DeserializationContext
    {
        private Dictionary<string, ParameterExpression> _ParameterTable = new Dictionary<string, ParameterExpression>();

        public ICollection<ParameterExpression> Parameters => _ParameterTable.Values;

        /// <summary>
        /// The getter returns null for an unknown name; the setter adds the name or overwrites its
        /// entry.
        /// </summary>
        public ParameterExpression this[string name]
        {
            get
            {
                ParameterExpression expression;
                return TryGetParameter(name, out expression) ? expression : null;
            }
            set
            {
                _ParameterTable[name] = value;
            }
        }

        public bool TryGetParameter(string name, out ParameterExpression expression)
        {
            return _ParameterTable.TryGetValue(name, out expression);
        }
    }
}
