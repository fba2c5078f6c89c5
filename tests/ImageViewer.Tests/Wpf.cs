/*
 * Runs every test body on one long-lived STA thread that owns a Dispatcher and an Application,
 * since WPF objects need an STA thread and pack URIs need an Application. The thread starts once,
 * when the class is first used, and Run passes each body to it and waits for it to finish.
 */
using System;
using System.Threading;
using System.Windows;
using System.Windows.Threading;

namespace ImageViewer.Tests
{
    /// <summary>
    /// テスト本体を、Application を持つ1つのSTAスレッドで実行する
    /// </summary>
    internal static class Wpf
    {
        private static readonly Dispatcher dispatcher = Start();

        private static Dispatcher Start()
        {
            Dispatcher result = null;
            // Start blocks on this event until the thread has stored its Dispatcher, so the
            // returned result is never still null.
            ManualResetEvent ready = new ManualResetEvent(false);
            Thread thread = new Thread(() =>
            {
                // パックURIにはAppDomainに1つのApplicationが要る
                new Application() { ShutdownMode = ShutdownMode.OnExplicitShutdown };
                result = Dispatcher.CurrentDispatcher;
                ready.Set();
                Dispatcher.Run();
            });
            thread.SetApartmentState(ApartmentState.STA);
            // As a background thread, its endless dispatcher loop does not keep the test process
            // alive after the tests finish.
            thread.IsBackground = true;
            thread.Start();
            ready.WaitOne();
            return result;
        }

        /// <summary>
        /// bodyをSTAスレッドで実行し、例外はそのまま投げ直す
        /// </summary>
        /// <param name="body">テスト本体</param>
        public static void Run(Action body)
        {
            dispatcher.Invoke(body);
        }
    }
}
