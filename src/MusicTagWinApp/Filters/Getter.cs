/*
 * A Policy sub-item that keeps a reference to a Control and draws nothing. DoDraw returns the
 * given position unchanged.
 */
using MusicTag.Mappers;
using MusicTagWinApp.Common;
using System.Windows.Forms;
using MusicTag.Configurations;
using MusicTagWinApp.Defines;
using MusicTag.Tasks;
using MusicTag.Services;
using Newtonsoft.Json;
using MusicTag.Models;
using MusicTag.Managers;
using MusicTagWinApp.Common.MPLException;

namespace MusicTagWinApp.Filters
{
    class Getter : Policy
    {
        public Getter()
        {

        }

        private Control parameter;

        public Control ComputeToken()
        {
            return this.parameter;
        }

        /// <summary>
        /// Only the reference is stored. Unlike ParameterResolverPage.ValidateToken, this leaves
        /// the control's visibility and Tag as they are.
        /// </summary>
        public void CloneToken(Control setup)
        {
            this.parameter = setup;
        }

        public override int DoDraw(DrawListViewSubItemEventArgs v, int cont, Event helper)
        {
            return cont;

        }
    }
}
