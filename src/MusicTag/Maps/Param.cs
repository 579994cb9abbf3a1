/*
 * Raises a column-header right-click event from a double-buffered ListView. WndProc watches for
 * the header's right-click notification, turns the cursor position into a column index with a
 * header hit test, and passes it to OnColumnHeaderRightClick. That method invokes the handlers
 * kept in _HeaderRightClick, which the CalculateDecorator event accessors change with lock-free
 * compare-and-swap loops. The constructor turns double buffering on through NewDecorator.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using MusicTag.Strategies;
namespace MusicTag.Maps
{
      //ListView that raises an event when a column header is right-clicked
      internal class Param : System.Windows.Forms.ListView
      {
            /// <summary>
            /// Backing delegate for CalculateDecorator and the only store of its handlers; it stays
            /// null until a handler is added and is read by OnColumnHeaderRightClick.
            /// </summary>
            private ColumnClickEventHandler _HeaderRightClick;

            /// <summary>
            /// Lists the event under the Action category in the designer's Properties window.
            /// </summary>
            [Category("Action")]
            public event ColumnClickEventHandler CalculateDecorator
            {
                  [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                  add
                  {
                        // Starts from a snapshot of the field; each pass builds a new combined
                        // delegate from it rather than changing the field in place.
                        ColumnClickEventHandler current = _HeaderRightClick, previous;
                        do
                        {
                              previous = current;
                              ColumnClickEventHandler combined = (ColumnClickEventHandler)Delegate.Combine(previous, value);
                              // Stores the combined delegate only if the field still holds the
                              // snapshot; if another thread changed it first, the returned value
                              // becomes the new snapshot and the loop retries, so no concurrent
                              // add is lost.
                              current = Interlocked.CompareExchange(ref _HeaderRightClick, combined, previous);
                        }
                        while (!ReferenceEquals(current, previous));
                  }
                  [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                  remove
                  {
                        ColumnClickEventHandler current = _HeaderRightClick, previous;
                        do
                        {
                              previous = current;
                              // Same retry scheme as add; removing a handler that was never added
                              // gives back the same delegate, so the field keeps its value.
                              ColumnClickEventHandler remaining = (ColumnClickEventHandler)Delegate.Remove(previous, value);
                              current = Interlocked.CompareExchange(ref _HeaderRightClick, remaining, previous);
                        }
                        while (!ReferenceEquals(current, previous));
                  }
            }

            //Custom constructor
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public Param()
            {
                  // Every instance starts with double buffering on, which cuts flicker while the
                  // list repaints.
                  NewDecorator(true);
            }

            //Turns double buffering on or off
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public void NewDecorator(bool isident)
            {
                  // Public, so double buffering can also be switched off after construction.
                  this.DoubleBuffered = isident;
            }

            //Raised whenever a ListView's column header is right-clicked
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            protected virtual void OnColumnHeaderRightClick(ColumnClickEventArgs e)
            {
                  // Reads the field once into a local so a handler removed on another thread
                  // between the null check and the call can't leave a null to invoke.
                  var handler = _HeaderRightClick;
                  if (handler != null)
                  {
                        handler(this, e);
                  }

            }

            /*Catches the header's right-click notification, finds the column 
            under the cursor with a header hit test and raises the event for it*/
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            protected override void WndProc(ref System.Windows.Forms.Message key)
            {
                  //WM_NOTIFY with NM_RCLICK
                  if (key.Msg == 78 && ((ExporterInitializerStrategy.InitializerGetterID)key.GetLParam(typeof(ExporterInitializerStrategy.InitializerGetterID)))._ValAuthentication == -5)
                  {
                        //LVM_GETHEADER
                        IntPtr header = ExporterInitializerStrategy.StopExpression(this.Handle, 4127, IntPtr.Zero, IntPtr.Zero);
                        uint position = ExporterInitializerStrategy.CountExpression();
                        // Splits the packed position: the low 16 bits, cast to a signed short,
                        // give X and the upper bits give Y, both taken as screen coordinates and
                        // turned into client ones; for example 0x00C80064 gives screen point (100,
                        // 200).
                        Point point = this.PointToClient(new Point((short)position, (int)position >> 16));
                        var hitTest = new ExporterInitializerStrategy.WriterAuthenticationReader
                        {
                              _DecoratorAuthentication = point
                        };
                        //HDM_HITTEST
                        ExporterInitializerStrategy.CompareExpression(header, 4614, IntPtr.Zero, ref hitTest);
                        // The column index from the hit-test result is passed on as is, with no
                        // check that the hit test found a column.
                        OnColumnHeaderRightClick(new ColumnClickEventArgs(hitTest.m_DefinitionAuthentication));
                  }
                  // Called for every message, including the handled right-click, so the ListView
                  // still does its own processing after the event is raised.
                  base.WndProc(ref key);
            }
      }
}
