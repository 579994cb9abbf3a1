/*
 * Column header that can own an editor control for its cells. The list manager shows that control
 * over a double-clicked cell, and falls back to its shared TextBox when the control is null.
 */
using System.Windows.Forms;
using System.Security.Permissions;
using MusicTag.Filters;
using System.Runtime.CompilerServices;

namespace MusicTag.Producers
{
    internal class ProccesorPredicateProducer : Mock
    {
        /// <summary>
        /// Editor control for this column, or null when none has been attached.
        /// </summary>
        private Control order;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ProccesorPredicateProducer() { }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ProccesorPredicateProducer(string v) { Text = v; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ProccesorPredicateProducer(string init, int b_high) { Text = init; Width = b_high; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ProccesorPredicateProducer(string task, Control counter) { Text = task; ConcatObject(counter); }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ProccesorPredicateProducer(string def, Control caller, int template_High) { Text = def; ConcatObject(caller); Width = template_High; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Control WriteObject() { return order; }

        /// <summary>
        /// Attaches the editor and leaves it hidden. The Tag tells the list manager that the
        /// control has not yet been added as its child or had its handlers hooked. The manager does
        /// that once, on the first edit, and then clears the Tag.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ConcatObject(Control setup)
        {
            order = setup;
            order.Visible = false;
            order.Tag = "not_init";
        }
    }
}
