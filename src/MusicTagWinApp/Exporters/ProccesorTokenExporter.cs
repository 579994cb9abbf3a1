/*
 * A ListView that raises QueryToken, a column-click event, when a window message numbered 0x004E
 * carries a registry value of -5. WndProc makes three helper calls to work out the column under
 * the cursor, and DisableTest passes it to subscribers. Subscribers are kept in the interpreter
 * field, which a lock-free loop updates.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using static MusicTagWinApp.Containers.InstanceSystemContainer;
namespace MusicTagWinApp.Exporters
{
    partial class ProccesorTokenExporter : ListView
    {
        public ProccesorTokenExporter()
        {
            DoubleBuffered = true;
        }

        /// <summary>
        /// Hides the base property so callers can set it, while its getter stays private.
        /// </summary>
        public new bool DoubleBuffered
        {
            private get
            {
                return base.DoubleBuffered;
            }
            set
            {
                base.DoubleBuffered = value;
            }
        }

        /// <summary>
        /// Turns double buffering on or off; it is off while the list is moved and resized.
        /// </summary>
        public void DestroyToken(bool isbuffered)
        {
            DoubleBuffered = isbuffered;
        }

        /// <summary>
        /// Holds the combined delegate of all QueryToken subscribers; it is null when there are
        /// none.
        /// </summary>
        private ColumnClickEventHandler interpreter;

        [Category("Action")]
        public event ColumnClickEventHandler QueryToken
        {
            add
            {
                ColumnClickEventHandler handler;
                ColumnClickEventHandler assumedValue;
                do
                {
                    handler = interpreter;
                    ColumnClickEventHandler newValue = (ColumnClickEventHandler)Delegate.Combine(handler, value);
                    // If another thread changed interpreter after it was read, the exchange
                    // returns that newer value and the loop tries again.
                    assumedValue = System.Threading.Interlocked.CompareExchange(ref interpreter, newValue, handler);
                }
                while (assumedValue != handler);
            }
            remove
            {
                ColumnClickEventHandler handler;
                ColumnClickEventHandler assumedValue;
                do
                {
                    handler = interpreter;
                    ColumnClickEventHandler removedValue = (ColumnClickEventHandler)Delegate.Remove(handler, value);
                    assumedValue = System.Threading.Interlocked.CompareExchange(ref interpreter, removedValue, handler);
                }
                while (assumedValue != handler);
            }
        }

        protected virtual void DisableTest(ColumnClickEventArgs param)
        {
            // Nothing is raised while there are no subscribers.
            if (interpreter != null) interpreter(this, param);
        }

        protected override void WndProc(ref Message last)
        {
            if (last.Msg == 0x004E)
            {
                RuleSystemContainer expression = (RuleSystemContainer)last.GetLParam(typeof(RuleSystemContainer));
                // Every other notification is passed to the base class unchanged.
                if (expression.expressionRegistry == -5)
                {
                    IntPtr awakemsg = WriteListener(Handle, 0x101F, IntPtr.Zero, IntPtr.Zero);
                    uint pos = AwakeListener();
                    // Takes the signed low 16 bits as x and the high 16 bits as y, so 0x00C80064
                    // becomes screen point (100, 200) before it is converted to client
                    // coordinates.
                    System.Drawing.Point point = PointToClient(new System.Drawing.Point((int)(short)pos, (int)pos >> 16));
                    ImporterInterceptorReader reader = new ImporterInterceptorReader()
                    {
                        m_MethodRegistry = point
                    };
                    // The reader is passed by ref so this call can fill _QueueContainer, which
                    // then gives the column of the event.
                    LoginListener(awakemsg, 0x1206, IntPtr.Zero, ref reader);
                    DisableTest(new ColumnClickEventArgs(reader._QueueContainer));
                }
            }
            // Runs on every message, so normal ListView handling still happens after QueryToken is
            // raised.
            base.WndProc(ref last);
        }
    }
}
