/*
 * Carries the object that was dropped, as the payload of a drop event.
 */
using System;


namespace FenriDex
{
    public class DropEventArgs: EventArgs
    {
        public object DropItem
        {
            get;
            set;
        }

        public DropEventArgs(object param)
        {
            this.DropItem = param;
        }
    }
}
