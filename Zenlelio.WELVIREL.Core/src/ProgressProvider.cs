/*
 * Extension shortcuts for starting progress. The one-argument form uses a fresh default
 * ProgressTraits. Both forms pass CancellationToken.None, so progress started this way cannot be
 * cancelled through a token.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Zenlelio.WELVIREL.Contracts;

namespace Zenlelio.WELVIREL
{
    public static class ProgressProvider
    {
        public static Task<Progress> StartProgressAsync(this IProgressProvider provider)
        {
            Contract.Requires<ArgumentNullException>(provider != null, "provider");

            return StartProgressAsync(provider, new ProgressTraits());
        }

        public static Task<Progress> StartProgressAsync(this IProgressProvider provider, ProgressTraits traits)
        {
            Contract.Requires<ArgumentNullException>(provider != null, "provider");

            return provider.StartProgressAsync(traits, CancellationToken.None);
        }
    }
}
