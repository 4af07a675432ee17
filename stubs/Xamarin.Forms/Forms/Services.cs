// Stand-in for Xamarin.Forms (not served here): Device with its main-thread loop and timers, MessagingCenter, DependencyService, Forms.Init.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;

namespace Xamarin.Forms
{
    public static class Forms
    {
        public static bool IsInitialized { get; private set; }

        /// <summary>Makes the calling thread the main thread.</summary>
        public static void Init()
        {
            Device.MainLoop.Reset();
            IsInitialized = true;
        }
    }

    public enum TargetIdiom
    {
        Unsupported,
        Phone,
        Tablet,
        Desktop
    }

    public static class Device
    {
        public const string Android = "Android";
        public const string iOS = "iOS";

        /// <summary>
        /// These are fixed to Android and a phone whatever machine runs the code, whereas
        /// Xamarin.Forms reports the real platform and idiom.
        /// </summary>
        public static string RuntimePlatform => Android;
        public static TargetIdiom Idiom => TargetIdiom.Phone;

        /// <summary>The text device's screen, in device-independent units.</summary>
        internal static double ScreenWidth { get; set; } = 640;
        internal static double ScreenHeight { get; set; } = 360;

        /// <summary>
        /// Queued actions and timers run only while MainLoop.Pump is called on the main thread, not
        /// by themselves as on a device's UI thread.
        /// </summary>
        public static void BeginInvokeOnMainThread(Action action) => MainLoop.Post(action);

        /// <summary>The phone opens the link in its browser; the text device says so.</summary>
        public static void OpenUri(Uri uri) => Platform.TextDevice.Toast("(device) opened " + uri);

        public static void StartTimer(TimeSpan interval, Func<bool> callback) => MainLoop.AddTimer(interval, callback);

        public static double GetNamedSize(NamedSize size, Type targetElementType)
        {
            // These are fixed sizes, the same for every element type, whereas Xamarin.Forms asks
            // the platform for them.
            switch (size)
            {
                case NamedSize.Micro: return 10;
                case NamedSize.Small: return 12;
                case NamedSize.Large: return 22;
                default: return 14;
            }
        }

        public static double GetNamedSize(NamedSize size, Element targetElement) => GetNamedSize(size, targetElement?.GetType());

        public static class MainLoop
        {
            static readonly BlockingCollection<Action> queue = new BlockingCollection<Action>();
            static readonly List<Tuple<DateTime, TimeSpan, Func<bool>>> timers = new List<Tuple<DateTime, TimeSpan, Func<bool>>>();
            static Thread mainThread;
            /// <summary>The main loop's context: work posted to it runs on the main loop.</summary>
            internal static readonly SynchronizationContext context = new Context();

            sealed class Context : SynchronizationContext
            {
                public override void Post(SendOrPostCallback d, object state) => MainLoop.Post(() => d(state));
                public override void Send(SendOrPostCallback d, object state) => d(state);
            }

            public static bool IsMainThread => Thread.CurrentThread == mainThread;

            internal static void Reset()
            {
                mainThread = Thread.CurrentThread;
                SynchronizationContext.SetSynchronizationContext(context);
                while (queue.TryTake(out _))
                {
                }
                lock (timers)
                    timers.Clear();
            }

            public static void Post(Action action) => queue.Add(action);

            internal static void AddTimer(TimeSpan interval, Func<bool> callback)
            {
                lock (timers)
                    timers.Add(Tuple.Create(DateTime.UtcNow + interval, interval, callback));
            }

            /// <summary>
            /// UI code on the main thread runs in the main loop's context, as on the phone's UI thread: what it leaves waiting
            /// comes back to the main loop (a test runner's own context, which would wait for that work to end, is left).
            /// </summary>
            internal static void Enter()
            {
                if (IsMainThread && SynchronizationContext.Current != context)
                    SynchronizationContext.SetSynchronizationContext(context);
            }

            /// <summary>Runs what is queued and every timer that is due, until nothing is left or the time is up.</summary>
            public static void Pump(TimeSpan duration, Func<bool> until = null)
            {
                Enter();
                var end = DateTime.UtcNow + duration;
                while (true)
                {
                    Action action;
                    while (queue.TryTake(out action))
                        Run(action);
                    RunDueTimers();
                    if ((until != null && until()) || DateTime.UtcNow >= end)
                        return;
                    var wait = end - DateTime.UtcNow;
                    lock (timers)
                        foreach (var t in timers)
                            if (t.Item1 - DateTime.UtcNow < wait)
                                wait = t.Item1 - DateTime.UtcNow;
                    if (wait < TimeSpan.Zero)
                        wait = TimeSpan.Zero;
                    // When there is a stop condition, the wait is cut to at most 50 ms, so the
                    // condition is checked again soon even if no work arrives.
                    if (queue.TryTake(out action, wait > TimeSpan.FromMilliseconds(50) && until != null ? TimeSpan.FromMilliseconds(50) : wait))
                        Run(action);
                }
            }

            /// <summary>When queued work last ran (timers aside).</summary>
            internal static DateTime LastWork { get; private set; }

            static void Run(Action action)
            {
                action();
                LastWork = DateTime.UtcNow;
            }

            static void RunDueTimers()
            {
                List<Tuple<DateTime, TimeSpan, Func<bool>>> due;
                lock (timers)
                {
                    due = timers.Where(t => t.Item1 <= DateTime.UtcNow).ToList();
                    timers.RemoveAll(due.Contains);
                }
                foreach (var t in due)
                    if (t.Item3())
                        AddTimer(t.Item2, t.Item3);
            }
        }
    }

    public static class MessagingCenter
    {
        sealed class Subscription
        {
            public WeakReference Subscriber;
            public string Message;
            public Type SenderType;
            public Type ArgsType;
            public object Source;
            public Action<object, object> Callback;
        }

        static readonly List<Subscription> subscriptions = new List<Subscription>();

        static void Add(object subscriber, string message, Type senderType, Type argsType, object source, Action<object, object> callback)
        {
            lock (subscriptions)
                subscriptions.Add(new Subscription { Subscriber = new WeakReference(subscriber), Message = message, SenderType = senderType, ArgsType = argsType, Source = source, Callback = callback });
        }

        /// <summary>
        /// Nothing checks for a null subscriber here, whereas Xamarin.Forms throws
        /// ArgumentNullException.
        /// </summary>
        public static void Subscribe<TSender>(object subscriber, string message, Action<TSender> callback, TSender source = null) where TSender : class
            => Add(subscriber, message, typeof(TSender), null, source, (s, a) => callback((TSender)s));

        public static void Subscribe<TSender, TArgs>(object subscriber, string message, Action<TSender, TArgs> callback, TSender source = null) where TSender : class
            => Add(subscriber, message, typeof(TSender), typeof(TArgs), source, (s, a) => callback((TSender)s, (TArgs)a));

        static void Deliver(object sender, string message, Type senderType, Type argsType, object args)
        {
            Device.MainLoop.Enter();
            List<Subscription> targets;
            lock (subscriptions)
            {
                subscriptions.RemoveAll(s => !s.Subscriber.IsAlive);
                targets = subscriptions.Where(s => s.Message == message && s.SenderType == senderType && s.ArgsType == argsType && (s.Source == null || s.Source == sender)).ToList();
            }
            foreach (var s in targets)
            {
                bool stillThere;
                lock (subscriptions)
                    stillThere = subscriptions.Contains(s);
                if (stillThere)
                    s.Callback(sender, args);
            }
        }

        public static void Send<TSender>(TSender sender, string message) where TSender : class => Deliver(sender, message, typeof(TSender), null, null);

        public static void Send<TSender, TArgs>(TSender sender, string message, TArgs args) where TSender : class => Deliver(sender, message, typeof(TSender), typeof(TArgs), args);

        static void Remove(object subscriber, string message, Type senderType, Type argsType)
        {
            lock (subscriptions)
                subscriptions.RemoveAll(s => s.Subscriber.Target == subscriber && s.Message == message && s.SenderType == senderType && s.ArgsType == argsType);
        }

        public static void Unsubscribe<TSender>(object subscriber, string message) where TSender : class => Remove(subscriber, message, typeof(TSender), null);

        public static void Unsubscribe<TSender, TArgs>(object subscriber, string message) where TSender : class => Remove(subscriber, message, typeof(TSender), typeof(TArgs));
    }

    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public sealed class DependencyAttribute : Attribute
    {
        public DependencyAttribute(Type implementorType)
        {
            Implementor = implementorType;
        }

        internal Type Implementor { get; }
    }

    public enum DependencyFetchTarget
    {
        GlobalInstance,
        NewInstance
    }

    public static class DependencyService
    {
        static readonly Dictionary<Type, Type> implementations = new Dictionary<Type, Type>();
        static readonly Dictionary<Type, object> instances = new Dictionary<Type, object>();

        public static void Register<T>() where T : class => Register<T, T>();

        public static void Register<T, TImpl>() where T : class where TImpl : class, T
        {
            implementations[typeof(T)] = typeof(TImpl);
            instances.Remove(typeof(T));
        }

        public static void RegisterSingleton<T>(T instance) where T : class => instances[typeof(T)] = instance;

        public static T Get<T>(DependencyFetchTarget fetchTarget = DependencyFetchTarget.GlobalInstance) where T : class
        {
            object instance;
            if (fetchTarget == DependencyFetchTarget.GlobalInstance && instances.TryGetValue(typeof(T), out instance))
                return (T)instance;
            Type impl;
            if (!implementations.TryGetValue(typeof(T), out impl))
            {
                impl = AppDomain.CurrentDomain.GetAssemblies()
                    .SelectMany(a => a.GetCustomAttributes<DependencyAttribute>())
                    .Select(d => d.Implementor)
                    .FirstOrDefault(t => typeof(T).IsAssignableFrom(t));
                if (impl == null)
                    return null;
                implementations[typeof(T)] = impl;
            }
            instance = Activator.CreateInstance(impl);
            if (fetchTarget == DependencyFetchTarget.GlobalInstance)
                instances[typeof(T)] = instance;
            return (T)instance;
        }
    }
}
