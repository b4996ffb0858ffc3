/*
 * Drag event arguments, each holding one untyped object: DraggingItem when dragging starts and
 * AfterItem when it finishes, set only through the constructor.
 */
using System;

namespace Sytemex.Converter.UI.Model
{
	public class FinishedDraggingEventArgs : EventArgs
	{
		private object _afterItem;

		public object AfterItem
		{
			get
			{
				return _afterItem;
			}
		} 

		public FinishedDraggingEventArgs(object afterItem)
		{
			_afterItem = afterItem;
		}
	}

	public class StartedDraggingEventArgs : EventArgs
	{
		private object _item;

		public object DraggingItem
		{
			get
			{
				return _item;
			}
		} 

		public StartedDraggingEventArgs(object item)
		{
			_item = item;
		}
	}
}
