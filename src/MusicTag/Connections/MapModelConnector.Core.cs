/*
 * Two async handlers each run a blocking lookup on a thread-pool task and write its text result
 * into a field on this form. Before starting, each passes a callback to the RefParameter that
 * cancels that call's token source and calls ExcludeValue. After the await resumes on the form,
 * each calls ExcludeValue itself.
 */
using MusicTag.Expressions;
using MusicTagWinApp.Consumers;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace MusicTag.Connections
{
    internal partial class MapModelConnector : Form
    {
        /// <summary>
        /// 背景讀取歌詞資訊，完成後填入欄位
        /// </summary>
        /// <param name="form">顯示處理中狀態的表單</param>
        /// <param name="lyricInfo">歌詞資訊來源</param>
        private async void RequestProxy(RefParameter form, SpecificationDatabaseExpression lyricInfo)
        {
            // A new source per call means a cancel reaches only this request.
            var cancel_source = new CancellationTokenSource();
            form.CalculateValue(() =>
            {
                cancel_source.Cancel();
                form.ExcludeValue();
            });
            // A null result or null WritePredicate output clears the field to an empty string.
            m_PrototypeSchema.Text = await Task.Run(() => lyricInfo.GetPredicate().Invoke(cancel_source)?.WritePredicate() ?? "", cancel_source.Token);
            form.ExcludeValue();
        }

        /// <summary>
        /// 背景取得譜面名稱，有結果時填入欄位
        /// </summary>
        /// <param name="form">顯示處理中狀態的表單</param>
        /// <param name="queue">選取的歌曲</param>
        private async void AgentProxy(RefParameter form, EventQueueConsumer queue)
        {
            var coll = new CancellationTokenSource();
            form.CalculateValue(() =>
            {
                coll.Cancel();
                form.ExcludeValue();
            });
            var used_id = await Task.Run(() => MusicTag.Listeners.Callback.CustomizeQueue(queue, coll), coll.Token);
            // A blank or whitespace-only name leaves the field's current text unchanged.
            if (!string.IsNullOrWhiteSpace(used_id))
                m_SetterSchema.Text = used_id;
            form.ExcludeValue();
        }
    }
}
