/*
 * Thrown by the FlashValue indexer when a key fails the Circumscription check.
 */
using System;

namespace Flash.Web.UI
{
	public class FlashValueException : Exception
	{
		public FlashValueException(string key)
			: base("FlashValue '" + key + "' not from control creating.")
		{ }
	}
}
