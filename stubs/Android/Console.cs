/* Stands in for the device's screen and touch: the console commands of the stand-in device
   (screen, type, tap, item, rowtap, dialog, date, time, pick, camera, push, token, rotate,
   network, back). They run on the UI thread. */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Provider;
using Android.Support.V4.View;
using Android.Support.V7.App;
using Android.Views;
using Android.Webkit;
using Android.Widget;
using Firebase.Iid;
using Firebase.Messaging;

namespace AndroidHost
{
    public sealed partial class Device
    {
        private void Command(string line)
        {
            var (name, rest) = Cut(line);
            var commands = new Dictionary<string, Action>
            {
                ["screen"] = Screen,
                ["type"] = () => TypeText(rest),
                ["tap"] = () => Tap(rest),
                ["item"] = () => Item(rest),
                ["rowtap"] = () => RowTap(rest),
                ["dialog"] = () => PressDialog(rest),
                ["date"] = () => SetDate(rest),
                ["time"] = () => SetTime(rest),
                ["pick"] = () => Answer(false, rest),
                ["camera"] = () => Answer(true, rest),
                ["push"] = () => Push(rest),
                ["token"] = () =>
                {
                    PushToken = rest;
                    RunServices<FirebaseInstanceIdService>(s => s.OnTokenRefresh());
                },
                ["rotate"] = Rotate,
                ["back"] = Back,
            };
            if (commands.TryGetValue(name, out var command))
            {
                command();
            }
            else if (name == "network" && (rest == "on" || rest == "off"))
            {
                NetworkOn = rest == "on";
                Print("network " + rest);
            }
            else
            {
                Print("no such command: " + line);
            }
        }

        private void Push(string text)
        {
            var bar = text.IndexOf('|');
            // "push" alone delivers a data-only message, which has no notification part.
            var message = text.Length == 0 ? new RemoteMessage(null, null) : bar < 0 ? new RemoteMessage(text, "") : new RemoteMessage(text.Substring(0, bar).Trim(), text.Substring(bar + 1).Trim());
            RunServices<FirebaseMessagingService>(s => s.OnMessageReceived(message));
        }

        private static (string Head, string Tail) Cut(string text)
        {
            var space = text.IndexOf(' ');
            return space < 0 ? (text, "") : (text.Substring(0, space), text.Substring(space + 1).Trim());
        }

        private static string Quote(string text) => "\"" + text.Replace("\r", "").Replace("\n", "\\n") + "\"";

        private void Screen()
        {
            var top = TopActivity;
            if (top == null)
            {
                Print("no screen (app closed)");
                return;
            }
            var title = top is AppCompatActivity compat ? compat.SupportActionBar.Title : top.Title;
            Print($"screen: {top.GetType().Name} \"{title}\"");
            if (top.ContentView != null)
            {
                PrintTree(top.ContentView);
            }
            List<Dialog> dialogs;
            lock (_lock)
            {
                dialogs = _dialogs.ToList();
            }
            dialogs.ForEach(d => Print(d.Describe()));
            if (_pending != null)
            {
                Print(_pending.Describe());
            }
        }

        private void PrintTree(View view)
        {
            if (view.Id != -1)
            {
                Print("  " + Describe(view));
            }
            if (view.Visibility != ViewStates.Visible)
            {
                return;
            }
            if (view is ListView list)
            {
                for (var i = 0; i < list.Rows.Count; i++)
                {
                    var texts = new List<string>();
                    CollectTexts(list.Rows[i], texts);
                    Print($"    [{i}] {string.Join(" | ", texts)}{(i == list.CheckedItemPosition ? " (checked)" : "")}");
                }
            }
            if (view is ViewGroup group)
            {
                foreach (var child in group.Children)
                {
                    PrintTree(child);
                }
            }
        }

        private static void CollectTexts(View view, List<string> texts)
        {
            if (view.Visibility != ViewStates.Visible)
            {
                return;
            }
            if (view is TextView text && text.Text.Length > 0)
            {
                texts.Add(text.Text.Replace("\n", " ").Trim());
            }
            // A row's picture from a bitmap (a news item's image) shows with its texts.
            if (view is ImageView image && image.Image?.StartsWith("bitmap") == true)
            {
                texts.Add("image " + image.Image);
            }
            if (view is ViewGroup group)
            {
                foreach (var child in group.Children)
                {
                    CollectTexts(child, texts);
                }
            }
        }

        private string Describe(View view)
        {
            var parts = new List<string> { Resources.IdName(view.Id), view.GetType().Name };
            var text = view is TextView textView ? textView.Text : view.GetType().GetProperty("Text", typeof(string))?.GetValue(view) as string;
            if (!string.IsNullOrEmpty(text))
            {
                parts.Add(Quote(text));
            }
            else if (view is TextView hinted && !string.IsNullOrEmpty(hinted.Hint))
            {
                parts.Add("hint " + Quote(hinted.Hint));
            }
            if (view is TextView colored && colored.TextColor != null)
            {
                parts.Add("color " + colored.TextColor);
            }
            if (view is ImageView image && image.Image != null)
            {
                parts.Add("image " + image.Image);
            }
            if (view is WebView web && web.Html != null)
            {
                parts.Add("html " + Quote(web.Html));
            }
            if (view is ViewPager pager)
            {
                var count = pager.Adapter?.Count ?? 0;
                parts.Add(count == 0 ? "no pages" : $"page {pager.CurrentItem + 1}/{count}");
            }
            if (new[] { "IsCheck", "Checked" }.Any(p => view.GetType().GetProperty(p, typeof(bool))?.GetValue(view) is true))
            {
                parts.Add("checked");
            }
            if (!view.Enabled)
            {
                parts.Add("disabled");
            }
            if (view.Visibility != ViewStates.Visible)
            {
                parts.Add(view.Visibility == ViewStates.Gone ? "gone" : "invisible");
            }
            return string.Join(" ", parts);
        }

        /// <summary>The top screen's views, unless a dialog, picker or pending request covers them.</summary>
        private View TouchableScreen()
        {
            bool covered;
            lock (_lock)
            {
                covered = _dialogs.Count > 0 || _pending != null;
            }
            var top = TopActivity;
            if (top?.ContentView == null || covered)
            {
                Print(top == null ? "no screen (app closed)" : covered ? "the screen is covered by a dialog or picker (see screen)" : "the screen has no views");
                return null;
            }
            return top.ContentView;
        }

        /// <summary>The first shown view with that id name under root, or null after printing why.</summary>
        private View Find(View root, string idName)
        {
            if (root == null)
            {
                return null;
            }
            var id = Resources.Value("Id", idName);
            View hidden = null;
            var view = id == null ? null : FindShown(root, id.Value, true, ref hidden);
            if (view == null)
            {
                Print(id == null ? "no such id: " + idName : hidden != null ? "not visible: " + idName : "no such view: " + idName);
            }
            return view;
        }

        private static View FindShown(View view, int id, bool shown, ref View hidden)
        {
            shown &= view.Visibility == ViewStates.Visible;
            if (view.Id == id)
            {
                if (shown)
                {
                    return view;
                }
                hidden ??= view;
            }
            if (view is ViewGroup group)
            {
                foreach (var child in group.Children)
                {
                    var found = FindShown(child, id, shown, ref hidden);
                    if (found != null)
                    {
                        return found;
                    }
                }
            }
            return null;
        }

        private void TypeText(string rest)
        {
            var (idName, text) = Cut(rest);
            var view = Find(TouchableScreen(), idName);
            if (view == null)
            {
                return;
            }
            // A compound field (the app's own view) is typed into through its EditText and its Text property.
            var edit = view as TextView ?? FirstEditText(view);
            var property = view.GetType().GetProperty("Text", typeof(string));
            if (edit == null)
            {
                Print("not a text field: " + idName);
            }
            else if (!view.Enabled || !edit.Enabled || !edit.Focusable)
            {
                Print("not editable: " + idName);
            }
            else
            {
                TopActivity.CurrentFocus = edit;
                if (view is TextView || property?.CanWrite != true)
                {
                    // The whole text is set in one assignment, so the field's text-change
                    // listeners see a single change. On Android, typing on a keyboard usually
                    // changes the text piece by piece.
                    edit.Text = text;
                }
                else
                {
                    property.SetValue(view, text);
                }
            }
        }

        private static EditText FirstEditText(View view) =>
            view as EditText ?? (view as ViewGroup)?.Children.Select(FirstEditText).FirstOrDefault(e => e != null);

        private void Tap(string idName) => Click(Find(TouchableScreen(), idName), idName);

        /// <summary>A touch: the view, or the nearest parent with a click listener, is clicked.</summary>
        private void Click(View view, string idName)
        {
            for (var target = view; target != null; target = target.Parent)
            {
                if (target.HasClick)
                {
                    if (target.Enabled)
                    {
                        target.PerformClick();
                    }
                    else
                    {
                        Print("disabled: " + idName);
                    }
                    return;
                }
            }
            if (view != null)
            {
                Print("nothing happens: " + idName);
            }
        }

        private void Item(string rest)
        {
            var (idName, number) = Cut(rest);
            var view = Find(TouchableScreen(), idName);
            if (view == null)
            {
                return;
            }
            var count = view is ListView list ? list.Rows.Count : view is ViewPager pager ? pager.Adapter?.Count ?? 0 : -1;
            if (count < 0)
            {
                Print("not a list: " + idName);
            }
            else if (!int.TryParse(number, out var position) || position < 0 || position >= count)
            {
                Print($"no such item: {number} ({count} items)");
            }
            else if (view is ListView listView)
            {
                listView.ClickRow(position);
            }
            else
            {
                ((ViewPager)view).CurrentItem = position;
            }
        }

        private void RowTap(string rest)
        {
            var parts = rest.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length != 3)
            {
                Print("usage: rowtap LISTID N ID");
                return;
            }
            var view = Find(TouchableScreen(), parts[0]);
            if (view != null && !(view is ListView))
            {
                Print("not a list: " + parts[0]);
            }
            else if (view is ListView list)
            {
                if (!int.TryParse(parts[1], out var position) || position < 0 || position >= list.Rows.Count)
                {
                    Print($"no such row: {parts[1]} ({list.Rows.Count} rows)");
                    return;
                }
                Click(Find(list.Rows[position], parts[2]), parts[2]);
            }
        }

        private void PressDialog(string text)
        {
            var dialog = TopDialog;
            if (dialog is AlertDialog alert)
            {
                if (!alert.Press(text))
                {
                    Print("no such button or item: " + text);
                }
            }
            else if (dialog != null && string.Equals(text, "Cancel", StringComparison.OrdinalIgnoreCase))
            {
                dialog.Cancel();
            }
            else
            {
                Print(dialog == null ? "no dialog open" : "this is a picker: use date, time or \"dialog Cancel\"");
            }
        }

        private void SetDate(string text)
        {
            if (!(TopDialog is DatePickerDialog picker))
            {
                Print("no date picker open");
            }
            else if (!DateTime.TryParseExact(text, "yyyy-MM-dd", CultureInfo.InvariantCulture, DateTimeStyles.None, out var date))
            {
                Print("usage: date YYYY-MM-DD");
            }
            else
            {
                picker.Confirm(date);
            }
        }

        private void SetTime(string text)
        {
            if (!(TopDialog is TimePickerDialog picker))
            {
                Print("no time picker open");
            }
            else if (!DateTime.TryParseExact(text, "H:mm", CultureInfo.InvariantCulture, DateTimeStyles.None, out var time))
            {
                Print("usage: time HH:MM");
            }
            else
            {
                picker.Confirm(time.Hour, time.Minute);
            }
        }

        /// <summary>The camera or gallery app answering the pending request with that image file.</summary>
        private void Answer(bool camera, string file)
        {
            var pending = _pending;
            if (pending == null || pending.IsCamera != camera)
            {
                Print(camera ? "no camera request pending" : "no gallery request pending");
                return;
            }
            var source = Path.GetFullPath(file);
            if (!File.Exists(source))
            {
                Print("no such file: " + file);
                return;
            }
            Intent data = null;
            if (camera)
            {
                if (pending.Intent.GetParcelableExtra(MediaStore.ExtraOutput) is Android.Net.Uri output)
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(output.Path));
                    File.Copy(source, output.Path, true);
                }
            }
            else
            {
                // The gallery answer carries a file URI pointing at the chosen file, and
                // ContentResolver.Query finds nothing for it. A gallery app on Android usually
                // hands back a content URI instead.
                data = new Intent().SetData(Android.Net.Uri.FromFile(new Java.IO.File(source)));
            }
            Complete(pending, Result.Ok, data);
        }

        private void Complete(PendingRequest pending, Result result, Intent data)
        {
            lock (_lock)
            {
                _pending = null;
            }
            if (!pending.Requester.Destroyed)
            {
                pending.Requester.CallActivityResult(pending.RequestCode, result, data);
                Resume(pending.Requester);
            }
        }

        private void RunServices<T>(Action<T> call) where T : Service
        {
            var types = App.GetType().Assembly.GetTypes().Where(t => typeof(T).IsAssignableFrom(t) && t != typeof(T) && !t.IsAbstract).ToList();
            if (types.Count == 0)
            {
                Print("the app has no " + typeof(T).Name);
            }
            // Each matching service class is built with its parameterless constructor and called
            // at once. Unlike Android, no service lifecycle runs: OnCreate is not called first,
            // and no instance lives on between calls.
            types.ForEach(t => call((T)Activator.CreateInstance(t)));
        }

        /// <summary>Recreates the top activity through its saved instance state, as a rotation does.</summary>
        private void Rotate()
        {
            var old = TopActivity;
            if (old == null)
            {
                Print("no screen (app closed)");
                return;
            }
            var state = new Bundle();
            old.CallSaveInstanceState(state);
            var pending = _pending;
            Pause(old);
            _stack.Remove(old);
            Destroy(old);
            var fresh = (Activity)Activator.CreateInstance(old.GetType());
            fresh.Intent = old.Intent;
            fresh.Requester = old.Requester;
            fresh.RequestCode = old.RequestCode;
            if (pending?.Requester == old)
            {
                // The open camera or gallery answers the recreated screen, as on Android.
                lock (_lock)
                {
                    _pending = new PendingRequest(fresh, pending.RequestCode, pending.Intent);
                }
            }
            _stack.Add(fresh);
            Print("screen rotated: " + fresh.GetType().Name);
            fresh.CallCreate(state);
            Resume(fresh);
        }

        private void Back()
        {
            Dialog dialog;
            lock (_lock)
            {
                dialog = _dialogs.LastOrDefault();
            }
            var pending = _pending;
            if (dialog != null)
            {
                if (dialog.Cancelable)
                {
                    dialog.Cancel();
                }
                else
                {
                    Print("the dialog cannot be canceled");
                }
            }
            else if (pending != null)
            {
                Complete(pending, Result.Canceled, null);
            }
            else if (TopActivity != null)
            {
                TopActivity.OnBackPressed();
            }
            else
            {
                Print("no screen (app closed)");
            }
        }
    }
}
