/*
 * Checks that ThrottledControlUpdater runs its count handler on the control's thread at most once
 * each 200 ms, and that calls it holds back answer true.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Xunit;

[Collection("Forms")]
public class ThrottledControlUpdaterTests
{
    [Fact]
    public void TryUpdateForwardsTheCountOnTheControlThreadAtMostEvery200Ms()
    {
        using (Control control = new Control())
        {
            // Reading Handle creates the control's handle, so calls can be marshalled onto this
            // thread.
            Assert.NotEqual(System.IntPtr.Zero, control.Handle);
            int uiThread = Thread.CurrentThread.ManagedThreadId;
            List<string> calls = new List<string>();
            ThrottledControlUpdater updater = new ThrottledControlUpdater();
            updater.TargetControl = control;
            updater.CountHandler = count =>
            {
                calls.Add(count + (Thread.CurrentThread.ManagedThreadId == uiThread ? " on UI" : " elsewhere"));
                return calls.Count == 1;
            };
            bool[] answers = new bool[4];
            Task worker = Task.Run(() =>
            {
                answers[0] = updater.TryUpdate();
                answers[1] = updater.TryUpdate();
                answers[2] = updater.TryUpdate();
                Thread.Sleep(250);
                answers[3] = updater.TryUpdate();
            });
            // Pumping messages here lets the calls sent from the worker run on this thread.
            while (!worker.IsCompleted)
            {
                Application.DoEvents();
            }
            worker.Wait();

            // Calls two and three come within 200 ms and are held back. The fourth, 250 ms later,
            // forwards 3, the number of calls since the last forward, and answers with the
            // handler's false.
            Assert.Equal(new[] { "1 on UI", "3 on UI" }, calls);
            Assert.Equal(new[] { true, true, true, false }, answers);
            // No control to call: a failure answers true.
            Assert.True(new ThrottledControlUpdater().TryUpdate());
        }
    }
}
