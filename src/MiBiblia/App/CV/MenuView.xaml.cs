/*
 * Builds a header bar whose title, accent color and back, search and voice controls are driven by
 * bindable properties. Each property-changed callback copies the new value onto named elements
 * from the XAML, so bindings and direct assignments take the same path. The constructor wires the
 * sizing and drawing handlers first. It then sets the accent color from the app's "Main" resource,
 * so that first assignment already recolors the bar and repaints the circle behind the icon.
 */
using System.IO;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using SkiaSharp;
using SkiaSharp.Views.Forms;

namespace MiBiblia.App.CV {
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MenuView : ContentView {

        /// <summary>
        /// Change callbacks run only when the stored value actually changes, so a default value
        /// here is never pushed to the XAML elements until a different value is set.
        /// </summary>
        public static readonly BindableProperty TitleProperty = BindableProperty.Create(
                    propertyName: "Title",
                    returnType: typeof(string),
                    declaringType: typeof(MenuView),
                    defaultValue: default(string),
                    propertyChanged: (bindable, oldValue, newValue) => {
                        var ctrl = (MenuView)bindable;
                        // Reassigning the value just stored makes SetValue see no change, so this
                        // does not re-enter the callback.
                        ctrl.Title = (string)newValue;
                        ctrl.title.Text = ctrl.Title;
                    });

        public static readonly BindableProperty ActiveColorProperty = BindableProperty.Create(
                    propertyName: "ActiveColor",
                    returnType: typeof(Color),
                    declaringType: typeof(MenuView),
                    defaultValue: default(Color),
                    propertyChanged: (bindable, oldValue, newValue) => {
                        var ctrl = (MenuView)bindable;
                        ctrl.ActiveColor = (Color)newValue;
                        ctrl.bannerBackground.BackgroundColor = ctrl.ActiveColor;
                        ctrl.back.BackgroundColor = ctrl.ActiveColor;
                        ctrl.search.BackgroundColor = ctrl.ActiveColor;
                        // The circle is painted from ActiveColor inside PaintSurface, so the
                        // surface must be invalidated to redraw it in the new color.
                        ctrl.iconBackground.InvalidateSurface();
                    });

        public static readonly BindableProperty IsVisibleVoiceProperty = BindableProperty.Create(
                    propertyName: "IsVisibleVoice",
                    returnType: typeof(bool),
                    declaringType: typeof(MenuView),
                    defaultValue: false,
                    propertyChanged: (bindable, oldValue, newValue) => {
                        var ctrl = (MenuView)bindable;
                        ctrl.IsVisibleVoice = (bool)newValue;
                        ctrl.voice.IsVisible = ctrl.IsVisibleVoice;
                    });

        public static readonly BindableProperty IsVisibleSearchProperty = BindableProperty.Create(
                    propertyName: "IsVisibleSearch",
                    returnType: typeof(bool),
                    declaringType: typeof(MenuView),
                    defaultValue: true,
                    propertyChanged: (bindable, oldValue, newValue) => {
                        var ctrl = (MenuView)bindable;
                        ctrl.IsVisibleSearch = (bool)newValue;
                        ctrl.search.IsVisible = ctrl.IsVisibleSearch;
                    });

        public static readonly BindableProperty IsVisibleBackProperty = BindableProperty.Create(
                    propertyName: "IsVisibleBack",
                    returnType: typeof(bool),
                    declaringType: typeof(MenuView),
                    defaultValue: true,
                    propertyChanged: (bindable, oldValue, newValue) => {
                        var ctrl = (MenuView)bindable;
                        ctrl.IsVisibleBack = (bool)newValue;
                        ctrl.back.IsVisible = ctrl.IsVisibleBack;
                    });

        public MenuView()
        {
            InitializeComponent();
            // Recomputes the icon column on every container resize, keeping the cell square with
            // the height left for content.
            contenedor.SizeChanged += (s, e) => {
                // A positive top padding is covered by pulling the banner up by the same amount.
                // With height 80 and top padding 30, the banner gets a -30 top margin and the cell
                // becomes 50 wide.
                if (contenedor.Padding.Top > 0)
                {
                    bannerBackground.Margin = new Thickness(0, contenedor.Padding.Top * -1, 0, 0);
                    iconCell.Width = contenedor.Height - contenedor.Padding.Top;
                }
                else
                {
                    // Without top padding the cell width equals the whole container height.
                    iconCell.Width = contenedor.Height;
                }
                // Sizes the logo to 40% of its square cell, e.g. a 50-wide cell gives 20, so a
                // repeated size change does not shrink it again.
                icon.HeightRequest = iconCell.Width.Value * 0.4;
            };
            iconBackground.PaintSurface += (s, e) => {
                var info = e.Info;
                var canvas = e.Surface.Canvas;
                // Clears the previous frame so a color change leaves no stale pixels outside the
                // new circle.
                canvas.Clear();
                using var paint = new SKPaint();
                paint.Color = ActiveColor.ToSKColor();
                // The circle's diameter is the surface height and it is centered horizontally,
                // e.g. a 120x100 surface gives radius 50 centered at (60, 50).
                int radius = info.Height / 2;
                canvas.DrawCircle(info.Width / 2, radius, radius, paint);
            };
            // The application resources must hold a Color under "Main", or this cast fails. It is
            // set after the handlers are attached, so the repaint requested by the change callback
            // is drawn by the handler above.
            ActiveColor = (Color)Application.Current.Resources["Main"];
        }

        public string Title
        {
            get => (string)GetValue(TitleProperty);
            set => SetValue(TitleProperty, value);
        }
        
        /// <summary>
        /// Reading this during paint returns the stored bindable value, so the circle matches the
        /// color most recently set.
        /// </summary>
        public Color ActiveColor
        {
            get => (Color)GetValue(ActiveColorProperty);
            set => SetValue(ActiveColorProperty, value);
        }

        public bool IsVisibleVoice
        {
            get => (bool)GetValue(IsVisibleVoiceProperty);
            set => SetValue(IsVisibleVoiceProperty, value);
        }

        public bool IsVisibleSearch
        {
            get => (bool)GetValue(IsVisibleSearchProperty);
            set => SetValue(IsVisibleSearchProperty, value);
        }

        public bool IsVisibleBack
        {
            get => (bool)GetValue(IsVisibleBackProperty);
            set => SetValue(IsVisibleBackProperty, value);
        }
    }
}
