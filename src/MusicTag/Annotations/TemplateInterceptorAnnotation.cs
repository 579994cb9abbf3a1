/*
 * A ListView that turns on double buffering when it is built and, in WndProc, watches for one kind
 * of notification so it can raise OrderObserver with a column number from a hit-test structure.
 * Every message is still passed on to the base handler.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;

namespace MusicTag.Annotations
{
    class TemplateInterceptorAnnotation : ListView
    {
        [Category("Action")]
        public event ColumnClickEventHandler OrderObserver;

        public TemplateInterceptorAnnotation()
        {
            AwakeObserver(true);
        }

        public void AwakeObserver(bool isvalue)
        {
            DoubleBuffered = isvalue;
        }

        bool ManageObserver()
        {
            return DoubleBuffered;
        }

        protected virtual void WriteAttr(ColumnClickEventArgs instance)
        {
            if (OrderObserver != null) OrderObserver(this, instance);
        }
        protected override void WndProc(ref Message spec)
        {
            if (spec.Msg == 0x4e && ((MusicTagWinApp.Serialization.DatabaseMock.ServerListenerDispatcher)spec.GetLParam(typeof(MusicTagWinApp.Serialization.DatabaseMock.ServerListenerDispatcher)))._BaseIdentifier == -5)
            {

                IntPtr primeData = MusicTagWinApp.Serialization.DatabaseMock.PopRecord(base.Handle, 0x101f, IntPtr.Zero, IntPtr.Zero);
                uint lis = MusicTagWinApp.Serialization.DatabaseMock.RateRecord();
                // The packed value holds x in its low 16 bits and y in its high bits, so
                // 0x00C80064 gives (100, 200) before that screen point is converted to client
                // coordinates.
                Point location = base.PointToClient(new Point((short)lis, (int)lis >> 16));
                MusicTagWinApp.Serialization.DatabaseMock.ProducerIdentifier register = new MusicTagWinApp.Serialization.DatabaseMock.ProducerIdentifier
                {
                    procIdentifier = location
                };
                MusicTagWinApp.Serialization.DatabaseMock.WriteRecord(primeData, 0x1206, IntPtr.Zero, ref register);
                // The event receives whatever index WriteRecord left in the structure.
                WriteAttr(new ColumnClickEventArgs(register.m_ObserverInterceptor));
            }
            // This runs for every message, including intercepted ones, so the default handling is
            // kept.
            base.WndProc(ref spec);
        }
    }
}
