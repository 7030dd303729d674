/*
 * Marks one field, at most once, with an alternative name. The constructor checks through
 * Contract.Requires that the alias is neither null nor empty, and Alias returns it unchanged.
 */
using System;
using Zenlelio.WELVIREL.Contracts;

namespace Zenlelio.WELVIREL
{
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = false)]
    public sealed class EnumAliasAttribute : Attribute
    {
        private string _Alias;

        public EnumAliasAttribute(string alias)
        {
            Contract.Requires<ArgumentException>(!string.IsNullOrEmpty(alias));

            _Alias = alias;
        }

        public string Alias => _Alias;
    }
}
