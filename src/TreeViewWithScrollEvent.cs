/*
 * A TreeView that keeps its vertical scroll position in step with a group of linked
 * TreeViewWithScrollEvent controls. Linking is mutual and transitive, so every view in a group
 * knows every other. When one view handles a scroll-bar or mouse-wheel message, it copies its
 * scroll position to each linked view and replays the message there through the base handler.
 */
using System.Runtime.InteropServices;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace CS_Classification_Interoperability
{
    public class TreeViewWithScrollEvent : TreeView
    {
        List<TreeViewWithScrollEvent> _linkedTreeViews = new List<TreeViewWithScrollEvent>();

        public TreeViewWithScrollEvent()
        {
        }

        public void AddLinkedTreeView(TreeViewWithScrollEvent treeView)
        {
            if (treeView == this)
                throw new ArgumentException("Adding self not allowed.", "linkedTreeView");

            // The Contains check ends the mutual recursion. Linking B to A adds B, lets B link
            // back to A, then links B to every view A already had, so joining a group of three
            // leaves all four views linked to each other.
            if (!_linkedTreeViews.Contains(treeView))
            {
                _linkedTreeViews.Add(treeView);
                treeView.AddLinkedTreeView(this);

                for (int i = 0; i < _linkedTreeViews.Count; i++)
                {
                    TreeViewWithScrollEvent tv = _linkedTreeViews[i];
                    if (tv != treeView)
                        tv.AddLinkedTreeView(treeView);
                }
            }
        }

        private void SyncScroll(TreeViewWithScrollEvent sender, TreeViewWithScrollEvent receiver)
        {
            int pos = TreeViewWithScrollEvent.NativeScroll.GetScrollPos(sender.Handle, Orientation.Vertical);
            TreeViewWithScrollEvent.NativeScroll.SetScrollPos(receiver.Handle, Orientation.Vertical, pos, true);
        }

        protected override void WndProc(ref Message m)
        {
            // The base handler runs first, so this view has already scrolled when its position is
            // read and copied.
            base.WndProc(ref m);
            if (m.Msg == NativeScroll.VerticalScrollMessage ||
                m.Msg == NativeScroll.MouseWheelMessage)
            {
                foreach (TreeViewWithScrollEvent tv in _linkedTreeViews)
                {
                    SyncScroll(this, tv);
                    Message msg = new Message()
                    {
                        HWnd = tv.Handle,
                        LParam = m.LParam,
                        Msg = m.Msg,
                        Result = m.Result,
                        WParam = m.WParam,
                    };
                    // The replay goes through the private DefWndProc, which calls the base
                    // TreeView handler directly, so the linked view does not run this override and
                    // send the message back again.
                    tv.DefWndProc(ref msg);
                }
            }
        }

        private void DefWndProc(ref Message a)
        {
            base.WndProc(ref a);
        }


        private class NativeScroll
        {
            /// <summary>
            /// Win32 WM_VSCROLL and WM_MOUSEWHEEL message codes.
            /// </summary>
            public const int VerticalScrollMessage = 0x115;
            public const int MouseWheelMessage = 0x20A;

            [DllImport("user32.dll", CharSet = CharSet.Auto)]
            public static extern int GetScrollPos(IntPtr hWnd, Orientation nBar);

            [DllImport("user32.dll")]
            public static extern int SetScrollPos(IntPtr hWnd, Orientation nBar, int nPos, bool bRedraw);
        }
    }
}
