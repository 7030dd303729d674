/*
 * A message source whose inner source is a Uri; selecting it does nothing.
 */
using System;

namespace Zenlelio.WELVIREL.Messaging
{
    public sealed class LinkSource : MessageSource<Uri>
    {
        public LinkSource(Uri link)
            : base(link) { }

        public override void Select()
        {
        }
    }
}
