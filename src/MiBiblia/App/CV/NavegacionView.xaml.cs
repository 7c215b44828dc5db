/*
 * A navigation bar control for a page: back and next buttons plus a voice play/stop pair, all
 * driven by bindable properties. Each property's changed callback copies the new value onto
 * elements named in the XAML: the colour onto three backgrounds, flags onto visibility, and
 * commands onto tap gesture recognizers. Play and stop visibility depends on two properties
 * together, so a change to either one recomputes both. The callbacks reach XAML-named children,
 * which the constructor creates through InitializeComponent.
 */
using System.Windows.Input;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MiBiblia.App.CV
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NavegacionView : ContentView
    {
        /// <summary>
        /// The callback paints the bar background and both arrow buttons in the same colour, so one
        /// binding themes the whole control. It runs only when the value changes. Until the colour
        /// is first set to something other than the default, the three elements keep whatever
        /// colours the XAML gives them.
        /// </summary>
        public static readonly BindableProperty ActiveColorProperty = BindableProperty.Create(nameof(ActiveColor), typeof(Color), typeof(NavegacionView), default(Color), BindingMode.TwoWay, null, (bindable, oldValue, newValue) =>
        {
            NavegacionView navegacion = (NavegacionView)bindable;
            navegacion.ActiveColor = (Color)newValue;

            navegacion.fondo.BackgroundColor = navegacion.ActiveColor;
            navegacion.atras.BackgroundColor = navegacion.ActiveColor;
            navegacion.siguiente.BackgroundColor = navegacion.ActiveColor;
        });

        public Color ActiveColor
        {
            get { return (Color)GetValue(ActiveColorProperty); }
            set { SetValue(ActiveColorProperty, value); }
        }

        /// <summary>
        /// Hides or shows only the back button. It defaults to true, so the callback does not run
        /// unless a binding sets false. The button therefore starts in whatever state the XAML
        /// declares.
        /// </summary>
        public static readonly BindableProperty IsVisibleAtrasProperty = BindableProperty.Create(nameof(IsVisibleAtras), typeof(bool), typeof(NavegacionView), true, BindingMode.TwoWay, null, (bindable, oldValue, newValue) =>
        {
            NavegacionView navegacion = (NavegacionView)bindable;
            navegacion.IsVisibleAtras = (bool)newValue;

            navegacion.atras.IsVisible = navegacion.IsVisibleAtras;
        });

        public bool IsVisibleAtras
        {
            get { return (bool)GetValue(IsVisibleAtrasProperty); }
            set { SetValue(IsVisibleAtrasProperty, value); }
        }

        /// <summary>
        /// Same pattern as the back flag, applied to the next button alone.
        /// </summary>
        public static readonly BindableProperty IsVisibleSiguienteProperty = BindableProperty.Create(nameof(IsVisibleSiguiente), typeof(bool), typeof(NavegacionView), true, BindingMode.TwoWay, null, (bindable, oldValue, newValue) =>
        {
            NavegacionView navegacion = (NavegacionView)bindable;
            navegacion.IsVisibleSiguiente = (bool)newValue;

            navegacion.siguiente.IsVisible = navegacion.IsVisibleSiguiente;
        });

        public bool IsVisibleSiguiente
        {
            get { return (bool)GetValue(IsVisibleSiguienteProperty); }
            set { SetValue(IsVisibleSiguienteProperty, value); }
        }

        /// <summary>
        /// The back command is not run by this view itself. It is handed to the tap recognizer on
        /// the back button, which runs it when the button is tapped. Setting null detaches it, and
        /// tapping then does nothing.
        /// </summary>
        public static readonly BindableProperty AtrasCommandProperty = BindableProperty.Create(propertyName: nameof(AtrasCommand), returnType: typeof(ICommand), declaringType: typeof(NavegacionView), defaultValue: null, defaultBindingMode: BindingMode.TwoWay, propertyChanged: (bindable, oldValue, newValue) =>
        {
            NavegacionView navegacion = (NavegacionView)bindable;
            navegacion.AtrasCommand = (ICommand)newValue;

            navegacion.atrasGesture.Command = navegacion.AtrasCommand;
        });

        public ICommand AtrasCommand
        {
            get { return (ICommand)GetValue(AtrasCommandProperty); }
            set { SetValue(AtrasCommandProperty, value); }
        }

        /// <summary>
        /// Forwards the command to the recognizer on the next button, the same way the back command
        /// is wired.
        /// </summary>
        public static readonly BindableProperty AdelanteCommandProperty = BindableProperty.Create(propertyName: nameof(AdelanteCommand), returnType: typeof(ICommand), declaringType: typeof(NavegacionView), defaultValue: null, defaultBindingMode: BindingMode.TwoWay, propertyChanged: (bindable, oldValue, newValue) =>
        {
            NavegacionView navegacion = (NavegacionView)bindable;
            navegacion.AdelanteCommand = (ICommand)newValue;

            navegacion.adelanteGesture.Command = navegacion.AdelanteCommand;
        });

        public ICommand AdelanteCommand
        {
            get { return (ICommand)GetValue(AdelanteCommandProperty); }
            set { SetValue(AdelanteCommandProperty, value); }
        }

        /// <summary>
        /// This shows or hides the voice buttons; when shown, IsSpeaking picks play or stop, which
        /// share one cell.
        /// </summary>
        public static readonly BindableProperty IsVisibleReproducirVozProperty = BindableProperty.Create(nameof(IsVisibleReproducirVoz), typeof(bool), typeof(NavegacionView), true, BindingMode.TwoWay, null, (bindable, oldValue, newValue) =>
        {
            // Recomputed from both flags, because play and stop share one cell. For example, with
            // this true and IsSpeaking true, play hides and stop shows. With this false, both hide
            // whatever IsSpeaking holds.
            NavegacionView navegacion = (NavegacionView)bindable;
            navegacion.IsVisibleReproducirVoz = (bool)newValue;

            navegacion.vozPlay.IsVisible = navegacion.IsVisibleReproducirVoz && !navegacion.IsSpeaking;
            navegacion.vozStop.IsVisible = navegacion.IsVisibleReproducirVoz && navegacion.IsSpeaking;
        });

        public bool IsVisibleReproducirVoz
        {
            get { return (bool)GetValue(IsVisibleReproducirVozProperty); }
            set { SetValue(IsVisibleReproducirVozProperty, value); }
        }

        /// <summary>
        /// Defaults to false to match the XAML, where stop starts hidden and play shows. Play and
        /// stop are opposite after this callback runs, unless IsVisibleReproducirVoz hides both.
        /// </summary>
        public static readonly BindableProperty IsSpeakingProperty = BindableProperty.Create(nameof(IsSpeaking), typeof(bool), typeof(NavegacionView), false, BindingMode.TwoWay, null, (bindable, oldValue, newValue) =>
        {
            // Uses the same two expressions as the voice-visibility callback. Either property can
            // therefore change first, and the last one set leaves both buttons consistent.
            NavegacionView navegacion = (NavegacionView)bindable;
            navegacion.IsSpeaking = (bool)newValue;

            navegacion.vozPlay.IsVisible = navegacion.IsVisibleReproducirVoz && !navegacion.IsSpeaking;
            navegacion.vozStop.IsVisible = navegacion.IsVisibleReproducirVoz && navegacion.IsSpeaking;
        });

        public bool IsSpeaking
        {
            get { return (bool)GetValue(IsSpeakingProperty); }
            set { SetValue(IsSpeakingProperty, value); }
        }

        /// <summary>
        /// Attached to the play button's tap recognizer only. The stop button gets its own command
        /// from VozStopCommand.
        /// </summary>
        public static readonly BindableProperty VozCommandProperty = BindableProperty.Create(propertyName: nameof(VozCommand), returnType: typeof(ICommand), declaringType: typeof(NavegacionView), defaultValue: null, defaultBindingMode: BindingMode.TwoWay, propertyChanged: (bindable, oldValue, newValue) =>
        {
            NavegacionView navegacion = (NavegacionView)bindable;
            navegacion.VozCommand = (ICommand)newValue;

            navegacion.playGesture.Command = navegacion.VozCommand;
        });

        public ICommand VozCommand
        {
            get { return (ICommand)GetValue(VozCommandProperty); }
            set { SetValue(VozCommandProperty, value); }
        }

        /// <summary>
        /// The parameter is a string passed with VozCommand when play is tapped. It is set on the
        /// play recognizer alone, so the stop command receives none from this view.
        /// </summary>
        public static readonly BindableProperty VozCommandParameterProperty = BindableProperty.Create(propertyName: nameof(VozCommandParameter), returnType: typeof(string), declaringType: typeof(NavegacionView), defaultValue: null, defaultBindingMode: BindingMode.TwoWay, propertyChanged: (bindable, oldValue, newValue) =>
        {
            NavegacionView navegacion = (NavegacionView)bindable;
            navegacion.VozCommandParameter = (string)newValue;

            navegacion.playGesture.CommandParameter = navegacion.VozCommandParameter;
        });

        public string VozCommandParameter
        {
            get { return (string)GetValue(VozCommandParameterProperty); }
            set { SetValue(VozCommandParameterProperty, value); }
        }

        /// <summary>
        /// Wired to the stop button's recognizer. IsSpeaking decides whether that button is
        /// showing, so this command only runs while speaking and the voice buttons are visible.
        /// </summary>
        public static readonly BindableProperty VozStopCommandProperty = BindableProperty.Create(propertyName: nameof(VozStopCommand), returnType: typeof(ICommand), declaringType: typeof(NavegacionView), defaultValue: null, defaultBindingMode: BindingMode.TwoWay, propertyChanged: (bindable, oldValue, newValue) =>
        {
            NavegacionView navegacion = (NavegacionView)bindable;
            navegacion.VozStopCommand = (ICommand)newValue;

            navegacion.stopGesture.Command = navegacion.VozStopCommand;
        });

        public ICommand VozStopCommand
        {
            get { return (ICommand)GetValue(VozStopCommandProperty); }
            set { SetValue(VozStopCommandProperty, value); }
        }

        /// <summary>
        /// InitializeComponent builds the XAML children. Bindings that a page applies after
        /// construction then find fondo, atras and the gesture recognizers ready for the callbacks
        /// to update.
        /// </summary>
        public NavegacionView()
        {
            InitializeComponent();
        }
    }
}
