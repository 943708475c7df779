/*
 * Carries the page index chosen in a pagination event, set only at construction.
 */
using System;
namespace System.Web.UI.WebControls
{
	public class PaginationEventArgs : EventArgs
	{
		public int PageIndex
		{
			get;
			private set;
		}

		public PaginationEventArgs(int pageIndex)
		{
			PageIndex = pageIndex;
		}
	}
}
