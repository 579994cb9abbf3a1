/*
 * Turns one kind of window notification into a column-click style event on a double-buffered
 * ListView. In WndProc, a message numbered 78 whose notification field is -5 starts a query
 * through SingletonIdentifierFilter. A packed position is unpacked and made client-relative, and a
 * second call fills a container. The container's info field is then raised as a column index
 * through DisableReponse. Every message is afterwards passed on to the base ListView.
 */
using MusicTag.Filters;
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
namespace MusicTag.Exporters
{
    internal class FilterParserExporter : System.Windows.Forms.ListView
    {
        [Category("Action")]
        public event ColumnClickEventHandler DisableReponse;
        [MethodImpl(MethodImplOptions.NoInlining)]
        public FilterParserExporter()
        {
            // Double buffering is on from construction; CheckReponse can switch it off later.
            base.DoubleBuffered = true;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        [SpecialName]
        public void CheckReponse(bool isitem)
        {
            base.DoubleBuffered = isitem;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        [SpecialName]
        private bool ConcatReponse()
        {
            return base.DoubleBuffered;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void EnableDefinition(ColumnClickEventArgs first)
        {
            ColumnClickEventHandler columnClickEventHandler = this.DisableReponse;
            // Copying the handler to a local first means an unsubscribe between the check and the
            // call cannot cause a null invocation.
            columnClickEventHandler?.Invoke(this, first);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void WndProc(ref Message i)
        {
            if (i.Msg == 78)
            {
                SingletonIdentifierFilter.ManagerIdentifier managerIdentifier = (SingletonIdentifierFilter.ManagerIdentifier)i.GetLParam(typeof(SingletonIdentifierFilter.ManagerIdentifier));
                if (managerIdentifier.composerIdentifier == -5)
                {
                    IntPtr intPrinter = SingletonIdentifierFilter.InitPrinter(this.Handle, 4127, IntPtr.Zero, IntPtr.Zero);
                    uint num = SingletonIdentifierFilter.DestroyPrinter();
                    // The low 16 bits, cast through short to keep their sign, give x, and the high
                    // 16 bits give y. For num = 0x00640032 this yields (50, 100), which
                    // PointToClient then converts from screen to client coordinates.
                    System.Drawing.Point point = this.PointToClient(new System.Drawing.Point((int)((short)num), (int)num >> 16));
                    SingletonIdentifierFilter.RegistryCustomerContainer registryCustomerContainer = new SingletonIdentifierFilter.RegistryCustomerContainer
                    {
                        observerIdentifier = point
                    };
                    SingletonIdentifierFilter.NewPrinter(intPrinter, 4614, IntPtr.Zero, ref registryCustomerContainer);
                    // The index comes from the container filled by NewPrinter, so this must run
                    // after that call.
                    this.EnableDefinition(new ColumnClickEventArgs(registryCustomerContainer.m_InfoIdentifier));
                }
            }
            // This runs for every message, including the one handled above, so default ListView
            // behaviour is kept.
            base.WndProc(ref i);
        }
    }
}
