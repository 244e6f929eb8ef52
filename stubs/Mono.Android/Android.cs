// Stand-in for Mono.Android, the Android host (no Android workload here): the main looper that
// runs the UI thread, activities with their lifecycle, intents, bundles and the application
// context. Starting an activity runs OnCreate, OnStart and OnResume on the main looper, as the
// system does; a NoHistory activity is finished when the next one starts.
using System;
using System.Collections.Concurrent;
using System.Reflection;
using System.Threading;

namespace Android.OS
{
    public class Bundle { }

    /// <summary>
    /// The UI thread's message queue. PrepareMainLooper makes the calling thread the UI thread;
    /// Loop then runs what is posted to it until Quit.
    /// </summary>
    public sealed class Looper
    {
        readonly BlockingCollection<Action> cola = new BlockingCollection<Action>();
        [ThreadStatic] static Looper actual;

        public static Looper MainLooper { get; private set; }
        public Thread Thread { get; private set; }

        public static void PrepareMainLooper()
        {
            actual = MainLooper = new Looper { Thread = Thread.CurrentThread };
        }

        public static Looper MyLooper() => actual;

        public static void Loop()
        {
            var looper = actual;
            SynchronizationContext.SetSynchronizationContext(new ContextoLooper(looper));
            foreach (var accion in looper.cola.GetConsumingEnumerable())
            {
                try
                {
                    accion();
                }
                catch (Exception ex)
                {
                    Console.Error.WriteLine("Excepción en el hilo principal: " + ex);
                }
            }
        }

        public void Quit() => cola.CompleteAdding();

        internal void Post(Action accion) => cola.Add(accion);

        class ContextoLooper : SynchronizationContext
        {
            readonly Looper looper;
            public ContextoLooper(Looper looper) => this.looper = looper;
            public override void Post(SendOrPostCallback d, object state) => looper.Post(() => d(state));
            public override SynchronizationContext CreateCopy() => this;
        }
    }

    public class Handler
    {
        readonly Looper looper;
        public Handler(Looper looper) => this.looper = looper;

        public bool Post(Action accion)
        {
            looper.Post(accion);
            return true;
        }

        public bool PostDelayed(Action accion, long milisegundos)
        {
            new Timer(_ => looper.Post(accion), null, milisegundos, Timeout.Infinite);
            return true;
        }
    }
}

namespace Android.Runtime
{
    public static class ResourceIdManager
    {
        public static void UpdateIdValues() { }
    }
}

namespace Android.Content
{
    using Android.App;
    using Android.OS;

    public class Intent
    {
        public Intent(Context context, Type type) => Component = type;
        public Type Component { get; }
    }

    public class Context
    {
        /// <summary>
        /// Creates the activity named by the intent and runs its start on the main looper.
        /// </summary>
        public virtual void StartActivity(Intent intent)
        {
            new Handler(Looper.MainLooper).Post(() =>
            {
                var activity = (Activity)Activator.CreateInstance(intent.Component);
                activity.Iniciar(this as Activity);
            });
        }
    }

    public class ContextWrapper : Context { }
}

namespace Android.App
{
    using Android.Content;
    using Android.OS;

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ActivityAttribute : Attribute
    {
        public string Label { get; set; }
        public bool MainLauncher { get; set; }
        public string Icon { get; set; }
        public string Theme { get; set; }
        public bool NoHistory { get; set; }
    }

    public static class Application
    {
        public static Context Context { get; } = new ContextWrapper();
    }

    public class Activity : ContextWrapper
    {
        public int ContentView { get; private set; }
        public bool IsFinishing { get; private set; }

        public void SetContentView(int layoutResID) => ContentView = layoutResID;

        protected virtual void OnCreate(Bundle savedInstanceState) { }
        protected virtual void OnStart() { }
        protected virtual void OnResume() { }
        protected virtual void OnPause() { }
        protected virtual void OnStop() { }
        protected virtual void OnDestroy() { }

        public void Finish()
        {
            IsFinishing = true;
            OnPause();
            OnStop();
            OnDestroy();
        }

        internal void Iniciar(Activity anterior)
        {
            Console.WriteLine("Actividad: " + GetType().Name);
            OnCreate(null);
            OnStart();
            OnResume();
            if (anterior != null && anterior.GetType().GetCustomAttribute<ActivityAttribute>()?.NoHistory == true)
                anterior.Finish();
        }
    }
}

namespace AndroidX.AppCompat.App
{
    public class AppCompatActivity : Android.App.Activity { }
}
