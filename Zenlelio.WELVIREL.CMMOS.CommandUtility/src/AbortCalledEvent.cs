/*
 * Declares the handler signature raised when an abort is called.
 */
using System;

namespace Zenlelio.WELVIREL.CMMOS.CommandUtility
{
	public delegate void AbortCalledEvent(object sender, EventArgs e);

}
