// Stand-in for Acr.UserDialogs (UserDialogs.Instance): loading -> Phone.Loading, toasts -> Phone.Toasts, alerts/confirms -> Phone.ShowDialog answered by the phone's user.
using System;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms.Headless;

namespace Acr.UserDialogs
{
    public enum MaskType { Black, Clear, Gradient, None }

    public interface IProgressDialog : IDisposable
    {
        string Title { get; set; }
        int PercentComplete { get; set; }
        bool IsShowing { get; }
        void Show();
        void Hide();
    }

    public class AlertConfig
    {
        public static string DefaultOkText { get; set; } = "Ok";
        public string Title { get; set; }
        public string Message { get; set; }
        public string OkText { get; set; } = DefaultOkText;
        public Action OnAction { get; set; }
        public AlertConfig SetTitle(string title) { Title = title; return this; }
        public AlertConfig SetMessage(string message) { Message = message; return this; }
        public AlertConfig SetOkText(string text) { OkText = text; return this; }
        public AlertConfig SetAction(Action action) { OnAction = action; return this; }
    }

    public class ConfirmConfig
    {
        public static string DefaultOkText { get; set; } = "Ok";
        public static string DefaultCancelText { get; set; } = "Cancel";
        public string Title { get; set; }
        public string Message { get; set; }
        public string OkText { get; set; } = DefaultOkText;
        public string CancelText { get; set; } = DefaultCancelText;
        public Action<bool> OnAction { get; set; }
    }

    public class ToastConfig
    {
        public static TimeSpan DefaultDuration { get; set; } = TimeSpan.FromSeconds(2.5);
        public ToastConfig(string message) { Message = message; }
        public string Message { get; set; }
        public TimeSpan Duration { get; set; } = DefaultDuration;
        public ToastConfig SetDuration(TimeSpan? duration) { if (duration != null) Duration = duration.Value; return this; }
    }

    public interface IUserDialogs
    {
        IDisposable Alert(string message, string title = null, string okText = null);
        IDisposable Alert(AlertConfig config);
        Task AlertAsync(string message, string title = null, string okText = null, CancellationToken? cancelToken = null);
        Task AlertAsync(AlertConfig config, CancellationToken? cancelToken = null);
        Task<bool> ConfirmAsync(string message, string title = null, string okText = null, string cancelText = null, CancellationToken? cancelToken = null);
        Task<bool> ConfirmAsync(ConfirmConfig config, CancellationToken? cancelToken = null);
        void ShowLoading(string title = null, MaskType? maskType = null);
        void HideLoading();
        IProgressDialog Loading(string title = null, Action onCancel = null, string cancelText = null, bool show = true, MaskType? maskType = null);
        IDisposable Toast(string title, TimeSpan? dismissTimer = null);
        IDisposable Toast(ToastConfig cfg);
    }

    public static partial class UserDialogs
    {
        static IUserDialogs _instance;
        public static IUserDialogs Instance { get => _instance ?? (_instance = new PhoneUserDialogs()); set => _instance = value; }
    }

    sealed class Disposer : IDisposable
    {
        Action _a;
        public Disposer(Action a) { _a = a; }
        public void Dispose() { Interlocked.Exchange(ref _a, null)?.Invoke(); }
    }

    sealed class PhoneUserDialogs : IUserDialogs
    {
        static PhoneDialog Show(string kind, string title, string message, params string[] buttons) => Phone.ShowDialog(kind, title, message, buttons);

        static void Cancelling(PhoneDialog d, CancellationToken? token) => token?.Register(() => { if (!d.Result.IsCompleted) d.Answer(null); });

        public IDisposable Alert(string message, string title = null, string okText = null)
            => Alert(new AlertConfig { Message = message, Title = title, OkText = okText ?? AlertConfig.DefaultOkText });

        public IDisposable Alert(AlertConfig config)
        {
            var d = Show("alert", config.Title, config.Message, config.OkText);
            var onAction = config.OnAction;
            if (onAction != null) d.Result.ContinueWith(_ => UiThread.Current.Post(__ => onAction(), null), TaskScheduler.Default);
            return new Disposer(() => { if (!d.Result.IsCompleted) d.Answer(null); });
        }

        public Task AlertAsync(string message, string title = null, string okText = null, CancellationToken? cancelToken = null)
            => AlertAsync(new AlertConfig { Message = message, Title = title, OkText = okText ?? AlertConfig.DefaultOkText }, cancelToken);

        public Task AlertAsync(AlertConfig config, CancellationToken? cancelToken = null)
        {
            var d = Show("alert", config.Title, config.Message, config.OkText);
            Cancelling(d, cancelToken);
            var onAction = config.OnAction;
            return d.Result.ContinueWith(_ => onAction?.Invoke(), TaskScheduler.Default);
        }

        public Task<bool> ConfirmAsync(string message, string title = null, string okText = null, string cancelText = null, CancellationToken? cancelToken = null)
            => ConfirmAsync(new ConfirmConfig { Message = message, Title = title, OkText = okText ?? ConfirmConfig.DefaultOkText, CancelText = cancelText ?? ConfirmConfig.DefaultCancelText }, cancelToken);

        public async Task<bool> ConfirmAsync(ConfirmConfig config, CancellationToken? cancelToken = null)
        {
            var d = Show("confirm", config.Title, config.Message, config.OkText, config.CancelText);
            Cancelling(d, cancelToken);
            var ok = await d.Result.ConfigureAwait(false) == config.OkText && config.OkText != null;
            config.OnAction?.Invoke(ok);
            return ok;
        }

        public void ShowLoading(string title = null, MaskType? maskType = null) => Phone.Loading = title ?? "";
        public void HideLoading() => Phone.Loading = null;

        public IProgressDialog Loading(string title = null, Action onCancel = null, string cancelText = null, bool show = true, MaskType? maskType = null)
        {
            var p = new ProgressDialog { Title = title };
            if (show) p.Show();
            return p;
        }

        public IDisposable Toast(string title, TimeSpan? dismissTimer = null) => Toast(new ToastConfig(title).SetDuration(dismissTimer));

        public IDisposable Toast(ToastConfig cfg)
        {
            lock (Phone.Toasts) Phone.Toasts.Add(cfg.Message ?? "");
            return new Disposer(() => { });
        }

        sealed class ProgressDialog : IProgressDialog
        {
            string _title;
            public string Title { get => _title; set { _title = value; if (IsShowing) Phone.Loading = value ?? ""; } }
            public int PercentComplete { get; set; }
            public bool IsShowing { get; private set; }
            public void Show() { IsShowing = true; Phone.Loading = _title ?? ""; }
            public void Hide() { if (IsShowing) { IsShowing = false; Phone.Loading = null; } }
            public void Dispose() => Hide();
        }
    }
}
