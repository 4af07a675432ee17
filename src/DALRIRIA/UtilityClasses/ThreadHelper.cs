/*
 * Lets an async method move the rest of its body onto the main thread with await: the awaitable
 * reports itself not completed, so await hands the continuation to OnCompleted, which queues it
 * with Device.BeginInvokeOnMainThread.
 */
using System;
using System.Runtime.CompilerServices;
using Xamarin.Forms;

namespace DalriRia.UtilityClasses
{
    public static class ThreadHelper
    {
        /// <summary>
        /// await ThreadHelper.SwitchToMainThread(): the rest of the method runs on the main thread
        /// </summary>
        public static MainThreadAwaitable SwitchToMainThread()
        {
            return new MainThreadAwaitable();
        }

        public struct MainThreadAwaitable : INotifyCompletion
        {
            public MainThreadAwaitable GetAwaiter()
            {
                return this;
            }

            /// <summary>
            /// Always false, even when already on the main thread, so the continuation is queued
            /// rather than run inline.
            /// </summary>
            public bool IsCompleted => false;

            public void OnCompleted(Action continuation)
            {
                Device.BeginInvokeOnMainThread(continuation);
            }

            public void GetResult()
            {
            }
        }
    }
}
