// Stand-in for Rg.Plugins.Popup (PopupPage, PopupNavigation, INavigation extensions, animations as data): popups are kept in Phone.Popups above the current page.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Rg.Plugins.Popup.Animations;
using Rg.Plugins.Popup.Contracts;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using Xamarin.Forms.Headless;

namespace Rg.Plugins.Popup.Contracts
{
    public interface IPopupAnimation
    {
        void Preparing(View content, PopupPage page);
        void Disposing(View content, PopupPage page);
        Task Appearing(View content, PopupPage page);
        Task Disappearing(View content, PopupPage page);
    }

    public interface IPopupNavigation
    {
        IReadOnlyList<PopupPage> PopupStack { get; }
        Task PushAsync(PopupPage page, bool animate = true);
        Task PopAsync(bool animate = true);
        Task PopAllAsync(bool animate = true);
        Task RemovePageAsync(PopupPage page, bool animate = true);
    }
}

namespace Rg.Plugins.Popup.Animations
{
    public enum MoveAnimationOptions { Center, Left, Right, Top, Bottom }

    /// <summary>Animations are data only: the phone draws nothing, so they finish at once.</summary>
    public abstract class BaseAnimation : IPopupAnimation
    {
        public uint DurationIn { get; set; } = 200;
        public uint DurationOut { get; set; } = 200;
        public Easing EasingIn { get; set; } = Easing.Linear;
        public Easing EasingOut { get; set; } = Easing.Linear;
        public virtual void Preparing(View content, PopupPage page) { }
        public virtual void Disposing(View content, PopupPage page) { }
        public virtual Task Appearing(View content, PopupPage page) => Task.CompletedTask;
        public virtual Task Disappearing(View content, PopupPage page) => Task.CompletedTask;
    }

    public class FadeAnimation : BaseAnimation { public bool HasBackgroundAnimation { get; set; } = true; }

    public class MoveAnimation : FadeAnimation
    {
        public MoveAnimation() : this(MoveAnimationOptions.Bottom, MoveAnimationOptions.Bottom) { }
        public MoveAnimation(MoveAnimationOptions positionIn, MoveAnimationOptions positionOut) { PositionIn = positionIn; PositionOut = positionOut; DurationIn = DurationOut = 300; }
        public MoveAnimationOptions PositionIn { get; set; }
        public MoveAnimationOptions PositionOut { get; set; }
    }

    public class ScaleAnimation : MoveAnimation
    {
        public ScaleAnimation() : this(MoveAnimationOptions.Center, MoveAnimationOptions.Center) { }
        public ScaleAnimation(MoveAnimationOptions positionIn, MoveAnimationOptions positionOut) : base(positionIn, positionOut) { EasingIn = Easing.SinOut; EasingOut = Easing.SinIn; }
        public double ScaleIn { get; set; } = 0.8;
        public double ScaleOut { get; set; } = 0.8;
    }
}

namespace Rg.Plugins.Popup.Pages
{
    public class PopupPage : ContentPage
    {
        public static readonly BindableProperty IsAnimationEnabledProperty = BindableProperty.Create(nameof(IsAnimationEnabled), typeof(bool), typeof(PopupPage), true);
        public static readonly BindableProperty HasSystemPaddingProperty = BindableProperty.Create(nameof(HasSystemPadding), typeof(bool), typeof(PopupPage), true);
        public static readonly BindableProperty AnimationProperty = BindableProperty.Create(nameof(Animation), typeof(IPopupAnimation), typeof(PopupPage), null,
            defaultValueCreator: b => new ScaleAnimation());
        public static readonly BindableProperty CloseWhenBackgroundIsClickedProperty = BindableProperty.Create(nameof(CloseWhenBackgroundIsClicked), typeof(bool), typeof(PopupPage), true);
        public static readonly BindableProperty BackgroundInputTransparentProperty = BindableProperty.Create(nameof(BackgroundInputTransparent), typeof(bool), typeof(PopupPage), false);

        public bool IsAnimationEnabled { get => (bool)GetValue(IsAnimationEnabledProperty); set => SetValue(IsAnimationEnabledProperty, value); }
        public bool HasSystemPadding { get => (bool)GetValue(HasSystemPaddingProperty); set => SetValue(HasSystemPaddingProperty, value); }
        public IPopupAnimation Animation { get => (IPopupAnimation)GetValue(AnimationProperty); set => SetValue(AnimationProperty, value); }
        public bool CloseWhenBackgroundIsClicked { get => (bool)GetValue(CloseWhenBackgroundIsClickedProperty); set => SetValue(CloseWhenBackgroundIsClickedProperty, value); }
        public bool BackgroundInputTransparent { get => (bool)GetValue(BackgroundInputTransparentProperty); set => SetValue(BackgroundInputTransparentProperty, value); }

        public event EventHandler BackgroundClicked;

        public PopupPage() { BackgroundColor = Color.FromHex("#80000000"); }

        protected virtual bool OnBackgroundClicked() => CloseWhenBackgroundIsClicked;

        /// <summary>A tap outside the popup's content (the phone's "tap background").</summary>
        public async Task SendBackgroundClick()
        {
            BackgroundClicked?.Invoke(this, EventArgs.Empty);
            if (OnBackgroundClicked() && PopupNavigation.PopupStack.Contains(this)) await PopupNavigation.RemovePageAsync(this);
        }
    }
}

namespace Rg.Plugins.Popup.Services
{
    /// <summary>Both the old static API (PopupNavigation.PushAsync) and PopupNavigation.Instance.</summary>
    public static class PopupNavigation
    {
        public static IPopupNavigation Instance { get; } = new Impl();

        public static IReadOnlyList<PopupPage> PopupStack => Phone.Popups.OfType<PopupPage>().ToList().AsReadOnly();
        public static Task PushAsync(PopupPage page, bool animate = true) => Instance.PushAsync(page, animate);
        public static Task PopAsync(bool animate = true) => Instance.PopAsync(animate);
        public static Task PopAllAsync(bool animate = true) => Instance.PopAllAsync(animate);
        public static Task RemovePageAsync(PopupPage page, bool animate = true) => Instance.RemovePageAsync(page, animate);

        sealed class Impl : IPopupNavigation
        {
            public IReadOnlyList<PopupPage> PopupStack => PopupNavigation.PopupStack;

            static Task OnUi(Action a)
            {
                if (UiThread.IsUiThread) { a(); return Task.CompletedTask; }
                return UiThread.InvokeAsync(() => { a(); return Task.CompletedTask; });
            }

            public Task PushAsync(PopupPage page, bool animate = true) => OnUi(() =>
            {
                if (page == null) throw new ArgumentNullException(nameof(page));
                if (Phone.Popups.Contains(page)) throw new InvalidOperationException("The page has been pushed already. Pop or remove the page before to push it again");
                var under = Phone.Popups.Count == 0 ? Phone.CurrentPage : Phone.Popups.OfType<PopupPage>().Select(p => p.Parent as Page).FirstOrDefault(p => p != null) ?? Phone.CurrentPage;
                if (page.Parent == null && under != null) page.Parent = under;   // so page.Navigation reaches the app's navigation
                Phone.Popups.Add(page);
                page.SendAppearing();
                Phone.RaiseChanged();
            });

            public Task PopAsync(bool animate = true) => OnUi(() =>
            {
                var top = Phone.Popups.OfType<PopupPage>().LastOrDefault() ?? throw new IndexOutOfRangeException("No Page in PopupStack");
                Remove(top);
            });

            public Task PopAllAsync(bool animate = true) => OnUi(() =>
            {
                var all = Phone.Popups.OfType<PopupPage>().Reverse().ToList();
                if (all.Count == 0) throw new IndexOutOfRangeException("No Page in PopupStack");
                foreach (var p in all) Remove(p);
            });

            public Task RemovePageAsync(PopupPage page, bool animate = true) => OnUi(() =>
            {
                if (page == null) throw new ArgumentNullException(nameof(page));
                if (!Phone.Popups.Contains(page)) throw new InvalidOperationException("The page has not been pushed yet or has been removed already");
                Remove(page);
            });

            static void Remove(PopupPage page)
            {
                Phone.Popups.Remove(page);
                page.SendDisappearing();
                Phone.RaiseChanged();
            }
        }
    }
}

namespace Rg.Plugins.Popup.Extensions
{
    public static class NavigationExtensions
    {
        public static Task PushPopupAsync(this INavigation sender, PopupPage page, bool animate = true) => PopupNavigation.PushAsync(page, animate);
        public static Task PopPopupAsync(this INavigation sender, bool animate = true) => PopupNavigation.PopAsync(animate);
        public static Task PopAllPopupAsync(this INavigation sender, bool animate = true) => PopupNavigation.PopAllAsync(animate);
        public static Task RemovePopupPageAsync(this INavigation sender, PopupPage page, bool animate = true) => PopupNavigation.RemovePageAsync(page, animate);
    }
}
