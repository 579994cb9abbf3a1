/*
 * A list view that turns on double buffering when created and reports right clicks on its column
 * header. WndProc catches the right-click notification, gets the header handle, reads the cursor
 * position, converts it to client coordinates and hit-tests the header there. The column found is
 * raised through InstantiateReg as the FlushConsumer event. Every message then goes on to the base
 * list view handling.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

using MusicTag.Consumers;

namespace MusicTagWinApp.Containers
{
    class Utils : ListView
    {
        /// <summary>
        /// Standard Win32 values: the WM_NOTIFY message, the NM_RCLICK notification code, the
        /// message that gets a list view's header, and the header hit-test message.
        /// </summary>
        private const int WM_NOTIFY = 0x4E;
        private const int NM_RCLICK = -5;
        private const int LVM_GETHEADER = 0x101F;
        private const int HDM_HITTEST = 0x1206;

        /********** EVENTS ***********/
        [Category("Action")]
        public event ColumnClickEventHandler FlushConsumer;

        /********** CONSTRUCTORS ***********/
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Utils() { VisitConsumer(true); }

        /********** GETTERS / SETTERS ***********/
        [MethodImpl(MethodImplOptions.NoInlining)]
        [SpecialName]
        public void VisitConsumer(bool isparam) { ConcatSetter(this, isparam); }
        /***********************************************/
        [MethodImpl(MethodImplOptions.NoInlining)]
        [SpecialName]
        private bool CustomizeConsumer() { return FillSetter(this); }


        /********** OVERRIDES ***********/
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void InstantiateReg(ColumnClickEventArgs reference)
        {
            // The handler is copied to a local first, so an unsubscribe between the null check and
            // the call cannot cause a null call.
            ColumnClickEventHandler handler = FlushConsumer;

            if (handler != null)
            {
                handler(this, reference);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void WndProc(ref Message key)
        {
            if (key.Msg == WM_NOTIFY)
            {
                // The notification data is read from lParam, and its code field is compared with
                // NM_RCLICK.
                var notify = (SetterDispatcherConsumer.CreatorAttributeInstance)key.GetLParam(typeof(SetterDispatcherConsumer.CreatorAttributeInstance));
                if (notify._ErrorAttribute == NM_RCLICK)
                {
                    // The result is used as the header window handle for the hit test below.
                    IntPtr int_PTR = MusicTag.Consumers.SetterDispatcherConsumer.VerifyPublisher(this.Handle, LVM_GETHEADER, IntPtr.Zero, IntPtr.Zero);
                    unchecked
                    {
                        uint dword = MusicTag.Consumers.SetterDispatcherConsumer.RestartPublisher();
                        // The low 16 bits hold x and the high 16 bits hold y; casting to short
                        // keeps negative positions. For example, 0xFFFB0064 gives x = 100 and y =
                        // -5.
                        short _x = (short)dword;
                        short _y = (short)(dword >> 16);
                        Point pt_POINT = this.PointToClient(new Point(_x, _y));

                        var hdrNotify = new SetterDispatcherConsumer.CandidateAttribute()
                        {
                            m_ExpressionAttribute = pt_POINT
                        };

                        // The hit test writes its result into hdrNotify, and m_VisitorAttribute is
                        // passed on as the column index.
                        MusicTag.Consumers.SetterDispatcherConsumer.ConnectPublisher(int_PTR, HDM_HITTEST, IntPtr.Zero, ref hdrNotify);
                        CompareSetter(this, new ColumnClickEventArgs(hdrNotify.m_VisitorAttribute));
                    }
                }
            }

            // Runs for every message, including the handled right click, so the list view's normal
            // processing still takes place.
            base.WndProc(ref key);
        }

        /********** METHODS ***********/
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool SortSetter()
        {
            return true;
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool CancelSetter()
        {
            return false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ConcatSetter(Object a, bool b)
        {
            ((Utils)(a)).DoubleBuffered = b;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool FillSetter(Object a)
        {
            return ((Utils)(a)).DoubleBuffered;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CompareSetter(Object a, Object b)
        {
            ((Utils)(a)).InstantiateReg(((ColumnClickEventArgs)(b)));
        }
    }
}
