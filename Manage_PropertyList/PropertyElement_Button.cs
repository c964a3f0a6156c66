/*
 * Turns a property grid row into a button. CreateGridRow switches the value cell to button editing
 * and hooks its click. ValueCell_OnButtonClicked re-raises that click as this element's
 * OnButtonClicked, and Dispose unhooks it again. Subclasses subscribe to OnButtonClicked to act on
 * the click.
 */
using System;
using System.Collections.Generic;

namespace Manage_PropertyList
{
    public class PropertyElement_Button : PropertyElement
    {
        #region events
        private EventHandler OnButtonClickedEvents;
        public event EventHandler OnButtonClicked
        {
            // Lock-free add: the handler is combined into a snapshot of the field, and the loop
            // retries if another thread replaced the field between the read and CompareExchange,
            // so concurrent subscriptions are not lost.
            add
            {
                EventHandler ptr_pre;
                EventHandler ptr;
                do
                {
                    ptr_pre = OnButtonClickedEvents;
                    ptr = (EventHandler)System.Delegate.Combine(ptr_pre, value);
                } while (System.Threading.Interlocked.CompareExchange(ref OnButtonClickedEvents, ptr, ptr_pre) != ptr_pre);
            }
            // Same retry loop as add, but removing the handler from the snapshot.
            remove
            {
                EventHandler ptr_pre;
                EventHandler ptr;
                do
                {
                    ptr_pre = OnButtonClickedEvents;
                    ptr = (EventHandler)System.Delegate.Remove(ptr_pre, value);
                } while (System.Threading.Interlocked.CompareExchange(ref OnButtonClickedEvents, ptr, ptr_pre) != ptr_pre);
            }
        }
        #endregion
        public PropertyElement_Button()
        { }

        public override void Dispose()
        {
            // Unhooks the cell before base.Dispose so a later cell click no longer reaches this
            // element; the null checks cover an element that has no row or no value cell.
            if (Row != null && Row.ValueCell != null)
                Row.ValueCell.OnButtonClicked -= ValueCell_OnButtonClicked;

            base.Dispose();
        }

        protected override void CreateGridRow()
        {
            base.CreateGridRow();
            Row.ValueCell.EditType = PropertyGridCell.GridEditType.Button;
            Row.ValueCell.OnButtonClicked += new EventHandler(ValueCell_OnButtonClicked);
        }

        /// <summary>
        /// Forwards the cell's click with this element as sender, so subscribers see the element
        /// rather than the cell; with no subscribers the click is dropped.
        /// </summary>
        void ValueCell_OnButtonClicked(object sender, EventArgs e)
        {
            if (OnButtonClickedEvents != null)
                OnButtonClickedEvents(this, e);
        }
        protected override void SetDefineStringList(List<string> result, int defineNum)
        {
            base.SetDefineStringList(result, defineNum);
            // Index 2 of the list filled by the base is the type label; it must exist after the
            // base call or the assignment throws ArgumentOutOfRangeException.
            result[2] = "Button";
        }
    }
}
