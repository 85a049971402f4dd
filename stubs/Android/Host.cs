/* Stands in for the Android device itself: one UI thread, the activity stack, dialogs, toasts,
   notifications and the data folder. AndroidHost.Device is the host's API (the launcher and the
   tests start a device and drive it with console commands). */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Provider;
using Android.Runtime;

namespace AndroidHost
{
    public sealed partial class Device
    {
        private static Device _current;
        private readonly object _lock = new object();
        private readonly StringBuilder _output = new StringBuilder();
        private readonly List<Activity> _stack = new List<Activity>();
        private readonly List<Dialog> _dialogs = new List<Dialog>();
        private readonly List<string> _toasts = new List<string>();
        private readonly List<string> _notifications = new List<string>();
        private readonly UiThread _ui;
        private PendingRequest _pending;

        private Device(Application app, string dataDir)
        {
            App = app;
            DataDir = Path.GetFullPath(dataDir);
            Directory.CreateDirectory(DataDir);
            Resources = new ResourceTable(app.GetType().Assembly);
            _ui = new UiThread(this);
        }

        /// <summary>The running device; every Context works against it.</summary>
        public static Device Current => _current;

        public Application App { get; }

        public string DataDir { get; }

        public bool NetworkOn { get; set; } = true;

        public string PushToken { get; set; }

        public Activity TopActivity => _stack.LastOrDefault();

        /// <summary>Every toast shown, oldest first.</summary>
        public IReadOnlyList<string> Toasts
        {
            get
            {
                lock (_lock)
                {
                    return _toasts.ToList();
                }
            }
        }

        /// <summary>Every notification posted, as "TITLE | BODY", oldest first.</summary>
        public IReadOnlyList<string> Notifications
        {
            get
            {
                lock (_lock)
                {
                    return _notifications.ToList();
                }
            }
        }

        internal ResourceTable Resources { get; }

        internal bool IsUiThread => Thread.CurrentThread == _ui.Thread;

        internal Java.IO.File FilesDir
        {
            get
            {
                var files = new Java.IO.File(Path.Combine(DataDir, "files"));
                files.Mkdirs();
                return files;
            }
        }

        /// <summary>A device id made once per data folder.</summary>
        internal string AndroidId
        {
            get
            {
                var path = Path.Combine(DataDir, "android_id");
                if (!File.Exists(path))
                {
                    File.WriteAllText(path, Guid.NewGuid().ToString("N").Substring(0, 16));
                }
                return File.ReadAllText(path).Trim();
            }
        }

        /// <summary>
        /// Registers the app on a new device (stopping any previous one) and, when mainLauncher is
        /// given, opens it and waits until the app is idle. What it prints is returned by the next
        /// Execute, Open or RunConsole.
        /// </summary>
        public static Device Start(Application app, Type mainLauncher, string dataDir)
        {
            _current?.Stop();
            var device = new Device(app, dataDir);
            _current = device;
            if (mainLauncher != null)
            {
                device.StartActivity(app, new Intent(app, mainLauncher), -1);
                device.WaitIdle();
            }
            return device;
        }

        /// <summary>Opens an activity as the launcher does, waits until idle and returns what was printed.</summary>
        public string Open(Type activity)
        {
            StartActivity(App, new Intent(App, activity), -1);
            WaitIdle();
            return Drain();
        }

        /// <summary>Runs one console command, waits until idle and returns everything printed meanwhile.</summary>
        public string Execute(string commandLine)
        {
            var line = commandLine?.Trim() ?? "";
            if (line.Length > 0 && line != "quit")
            {
                _ui.Invoke(() => Command(line));
                WaitIdle();
            }
            return Drain();
        }

        /// <summary>Reads commands until "quit" or the end of input, writing each one's output.</summary>
        public void RunConsole(TextReader input, TextWriter output)
        {
            output.Write(Drain());
            output.Flush();
            string line;
            while ((line = input.ReadLine()) != null && line.Trim() != "quit")
            {
                output.Write(Execute(line));
                output.Flush();
            }
        }

        public void Stop()
        {
            _ui.Stop();
            Interlocked.CompareExchange(ref _current, null, this);
        }

        internal static Device Require() => _current ?? throw new InvalidOperationException("No Android device is running: call AndroidHost.Device.Start first.");

        internal void Post(Action action) => _ui.Enqueue(action);

        /// <summary>Runs the action now on the UI thread, or posts it there from another thread.</summary>
        internal void RunOnUi(Action action)
        {
            if (IsUiThread)
            {
                action();
            }
            else
            {
                Post(action);
            }
        }

        internal void Print(string line)
        {
            lock (_output)
            {
                _output.Append(line).Append('\n');
            }
        }

        private string Drain()
        {
            lock (_output)
            {
                var text = _output.ToString();
                _output.Clear();
                return text;
            }
        }

        internal void ReportError(Exception exception)
        {
            while (exception is TargetInvocationException && exception.InnerException != null)
            {
                exception = exception.InnerException;
            }
            var handled = false;
            try
            {
                handled = AndroidEnvironment.Raise(exception);
            }
            catch (Exception raiserError)
            {
                Print($"error: in the unhandled-exception handler: {raiserError.GetType().Name}: {raiserError.Message}");
            }
            Print($"error: {exception.GetType().Name}: {exception.Message}{(handled ? "" : " (unhandled)")}");
        }

        /// <summary>Waits until the UI queue is empty and the app waits for the user, stable for 50 ms; 60 s at most.</summary>
        private void WaitIdle()
        {
            var deadline = DateTime.UtcNow.AddSeconds(60);
            DateTime? idleSince = null;
            while (true)
            {
                var now = DateTime.UtcNow;
                if (IsIdle())
                {
                    idleSince ??= now;
                    if (now - idleSince.Value >= TimeSpan.FromMilliseconds(50))
                    {
                        return;
                    }
                }
                else
                {
                    idleSince = null;
                }
                if (now > deadline)
                {
                    Print("timeout");
                    return;
                }
                Thread.Sleep(5);
            }
        }

        private bool IsIdle()
        {
            if (!_ui.QueueEmpty)
            {
                return false;
            }
            lock (_lock)
            {
                var waitsForUser = _dialogs.Any(d => !(d is ProgressDialog)) || _pending != null;
                var progress = _dialogs.Any(d => d is ProgressDialog);
                return waitsForUser || (!progress && _ui.Operations == 0);
            }
        }

        internal void DialogShown(Dialog dialog)
        {
            lock (_lock)
            {
                _dialogs.Add(dialog);
            }
            if (!(dialog is ProgressDialog))
            {
                Print(dialog.Describe());
            }
        }

        internal void DialogClosed(Dialog dialog)
        {
            lock (_lock)
            {
                _dialogs.Remove(dialog);
            }
        }

        private Dialog TopDialog
        {
            get
            {
                lock (_lock)
                {
                    return _dialogs.LastOrDefault(d => !(d is ProgressDialog));
                }
            }
        }

        internal void ShowToast(string text)
        {
            lock (_lock)
            {
                _toasts.Add(text);
            }
            Print("toast: " + text);
        }

        internal void Notify(string title, string text)
        {
            lock (_lock)
            {
                _notifications.Add(title + " | " + text);
            }
            Print($"notification: {title} | {text}");
        }

        internal string PreferencesPath(string name) => Path.Combine(DataDir, "shared_prefs", name + ".json");

        /// <summary>
        /// Grants every requested permission without asking, unlike Android, which shows the user a
        /// prompt and can report a denial; the result still arrives later through the UI queue, not
        /// during this call.
        /// </summary>
        internal void GrantPermissions(Activity activity, string[] permissions, int requestCode) =>
            Post(() => activity.OnRequestPermissionsResult(requestCode, permissions, permissions.Select(p => Permission.Granted).ToArray()));

        /// <summary>
        /// Starts an activity later on the UI thread, as Android does. Camera and gallery intents
        /// become a pending request the console answers.
        /// </summary>
        internal void StartActivity(Context caller, Intent intent, int requestCode) => Post(() => StartCore(caller as Activity, intent, requestCode));

        internal void Finish(Activity activity) => Post(() => FinishCore(activity, true));

        private void StartCore(Activity requester, Intent intent, int requestCode)
        {
            var target = intent.Action == Intent.ActionChooser ? intent.GetParcelableExtra(Intent.ExtraIntent) as Intent ?? intent : intent;
            if (target.Action == MediaStore.ActionImageCapture || target.Action == Intent.ActionPick)
            {
                if (requester != null && !requester.Destroyed)
                {
                    Pause(requester);
                    lock (_lock)
                    {
                        _pending = new PendingRequest(requester, requestCode, target);
                    }
                    Print(_pending.Describe());
                }
                return;
            }
            // An intent with no component class only prints a line here; Android resolves such an
            // implicit intent against the installed apps and throws ActivityNotFoundException when
            // none matches.
            if (intent.Component == null)
            {
                Print("no activity found for " + (intent.Action ?? "an empty intent"));
                return;
            }
            const ActivityFlags clearTask = ActivityFlags.ClearTask | ActivityFlags.NewTask;
            if ((intent.Flags & clearTask) == clearTask)
            {
                while (_stack.Count > 0)
                {
                    FinishCore(_stack[_stack.Count - 1], false);
                }
            }
            else if ((intent.Flags & ActivityFlags.ClearTop) != 0)
            {
                var index = _stack.FindLastIndex(a => a.GetType() == intent.Component);
                while (index >= 0 && _stack.Count > index)
                {
                    FinishCore(_stack[_stack.Count - 1], false);
                }
            }

            var activity = (Activity)Activator.CreateInstance(intent.Component);
            activity.Intent = intent;
            activity.Requester = requestCode >= 0 ? requester : null;
            activity.RequestCode = requestCode;
            var previous = TopActivity;
            if (previous != null)
            {
                Pause(previous);
            }
            _stack.Add(activity);
            Print("screen opened: " + activity.GetType().Name);
            activity.CallCreate(null);
            Resume(activity);
            // An activity marked NoHistory is finished once another one covers it.
            if (previous != null && previous.GetType().GetCustomAttribute<ActivityAttribute>()?.NoHistory == true)
            {
                FinishCore(previous, false);
            }
        }

        private void FinishCore(Activity activity, bool resumeNext)
        {
            var index = _stack.IndexOf(activity);
            if (index < 0)
            {
                return;
            }
            Pause(activity);
            _stack.RemoveAt(index);
            Destroy(activity);
            Print("screen closed: " + activity.GetType().Name);
            var requester = activity.Requester;
            if (requester != null && _stack.Contains(requester))
            {
                requester.CallActivityResult(activity.RequestCode, activity.ResultCode, activity.ResultData);
            }
            // Without resumeNext another activity is about to start, so the app is not closed.
            if (resumeNext && _stack.Count == 0)
            {
                Print("app closed");
            }
            else if (resumeNext)
            {
                Resume(TopActivity);
            }
        }

        private void Pause(Activity activity)
        {
            if (activity.Resumed)
            {
                activity.Resumed = false;
                activity.CallPause();
            }
        }

        private void Resume(Activity activity)
        {
            if (!activity.Resumed && activity == TopActivity && _pending?.Requester != activity)
            {
                activity.Resumed = true;
                activity.CallResume();
            }
        }

        /// <summary>Destroys a removed activity and closes the dialogs it still shows.</summary>
        private void Destroy(Activity activity)
        {
            activity.Destroyed = true;
            List<Dialog> owned;
            lock (_lock)
            {
                owned = _dialogs.Where(d => d.Context == activity).ToList();
                if (_pending?.Requester == activity)
                {
                    _pending = null;
                }
            }
            owned.ForEach(d => d.Dismiss());
            activity.CallDestroy();
        }

        private sealed class PendingRequest
        {
            public PendingRequest(Activity requester, int requestCode, Intent intent)
            {
                Requester = requester;
                RequestCode = requestCode;
                Intent = intent;
            }

            public Activity Requester { get; }

            public int RequestCode { get; }

            public Intent Intent { get; }

            public bool IsCamera => Intent.Action == MediaStore.ActionImageCapture;

            public string Describe() => IsCamera ? "camera: waiting for a picture (camera FILE)" : "gallery: waiting for a picture (pick FILE)";
        }

        /// <summary>The device's UI thread: a queue drained by one thread, which is also its SynchronizationContext.</summary>
        private sealed class UiThread : SynchronizationContext
        {
            private readonly BlockingCollection<Action> _queue = new BlockingCollection<Action>();
            private readonly Device _device;
            private int _queued;
            private int _operations;

            public UiThread(Device device)
            {
                _device = device;
                Thread = new Thread(Loop) { IsBackground = true, Name = "Android UI" };
                Thread.Start();
            }

            public Thread Thread { get; }

            /// <summary>True when nothing is queued or running.</summary>
            public bool QueueEmpty => Volatile.Read(ref _queued) == 0;

            /// <summary>Async void methods started on the UI thread and not finished.</summary>
            public int Operations => Volatile.Read(ref _operations);

            public override void Post(SendOrPostCallback d, object state) => Enqueue(() => d(state));

            public override void Send(SendOrPostCallback d, object state) => Invoke(() => d(state));

            public override SynchronizationContext CreateCopy() => this;

            public override void OperationStarted() => Interlocked.Increment(ref _operations);

            public override void OperationCompleted() => Interlocked.Decrement(ref _operations);

            /// <summary>Queues the action; false once the device is stopped.</summary>
            public bool Enqueue(Action action)
            {
                Interlocked.Increment(ref _queued);
                try
                {
                    _queue.Add(action);
                    return true;
                }
                catch (InvalidOperationException)
                {
                    Interlocked.Decrement(ref _queued);
                    return false;
                }
            }

            /// <summary>Runs the action on the UI thread and waits for it (60 s at most); its errors are reported there.</summary>
            public void Invoke(Action action)
            {
                if (Thread.CurrentThread == Thread)
                {
                    action();
                    return;
                }
                using (var done = new ManualResetEventSlim())
                {
                    Action run = () =>
                    {
                        try
                        {
                            action();
                        }
                        finally
                        {
                            done.Set();
                        }
                    };
                    if (Enqueue(run) && !done.Wait(TimeSpan.FromSeconds(60)))
                    {
                        _device.Print("timeout");
                    }
                }
            }

            public void Stop() => _queue.CompleteAdding();

            private void Loop()
            {
                SetSynchronizationContext(this);
                foreach (var action in _queue.GetConsumingEnumerable())
                {
                    try
                    {
                        action();
                    }
                    catch (Exception e)
                    {
                        // The loop goes on after every exception, even one that no handler marked
                        // handled and that is printed as "(unhandled)", whereas on Android an
                        // exception left unhandled on the main thread ends the app's process.
                        _device.ReportError(e);
                    }
                    finally
                    {
                        Interlocked.Decrement(ref _queued);
                    }
                }
            }
        }
    }
}
