/*
 * Produces a name that passes the isValid check by appending " (n)" with n counting up from 1; for
 * "Report" with "Report" and "Report (1)" taken, the result is "Report (2)". forceNumbering
 * numbers even a valid name, and the loop keeps counting for as long as isValid rejects.
 */
using System;
using System.Windows.Markup;

namespace Zenlelio.WELVIREL.Extensions
{
    public static class StringExtensions
    {
        public static string MakeUnique(this string name, Func<string, bool> isValid, bool forceNumbering)
        {
            if (forceNumbering || !isValid(name))
            {
                int n = 0;
                string newName = String.Empty;
                do
                {
                    n++;
                    newName = String.Format("{0} ({1})", name, n);
                }
                while (!isValid(newName));
                return newName;
            }
            return name;
        }
    }
}
