/*
 * Shows a citation and a summary text beside a drop-shaped badge drawn with SkiaSharp. Bindable
 * properties copy text into the XAML labels, and changes to orientation, position or colour call
 * ConfigurarGota, which squares the canvas, assigns grid columns and requests a repaint. The
 * PaintSurface handler clears the canvas and calls PintarGota twice, shadow first and fill second,
 * so the coloured drop lies over its blurred halo. A tap runs TapCommand with ParameterCommand as
 * its argument.
 */
using SkiaSharp.Views.Forms;
using System;
using System.Windows.Input;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Color = Xamarin.Forms.Color;

namespace MiBiblia.App.CV
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ResumenLecturaView : ContentView
    {
        public ResumenLecturaView()
        {
            InitializeComponent();

            // Re-running the layout on every size change lets the canvas be squared again once the
            // grid has given it a real size.
            contenedor.SizeChanged += delegate
            {
                ConfigurarGota();
            };
            gotaCanvas.PaintSurface += delegate (object s, SKPaintSurfaceEventArgs e)
            {
                var info = e.Info;
                var canvas = e.Surface.Canvas;

                canvas.Clear();
                // The image info and canvas are bundled so both PintarGota calls draw on the same
                // surface with the same dimensions.
                var lienzo = new DatosLienzo { info = info, canvas = canvas };
                // The order matters: drawing the fill after the shadow keeps the drop's colour on
                // top of the blurred halo.
                PintarGota(true, ref lienzo);
                PintarGota(false, ref lienzo);
            };
        }
        void Tapped(object sender, EventArgs e)
        {
            // With no command bound, a tap does nothing.
            TapCommand?.Execute(ParameterCommand);
        }

        void ConfigurarGota()
        {
            // The canvas takes its larger side for both requests, so a 40 by 60 canvas requests 60
            // by 60 and the circle in PintarGota stays round.
            var tamaño = gotaCanvas.Width > gotaCanvas.Height ? gotaCanvas.Width : gotaCanvas.Height;
            gotaCanvas.WidthRequest = tamaño;
            gotaCanvas.HeightRequest = tamaño;

            var col = contenedor.ColumnDefinitions;
            // Posiciones.Izquierda puts the badge in column 0. Any other value puts it in
            // column 1, and the text takes the remaining column.
            var ixGota = Posición == Posiciones.Izquierda ? 0 : 1;
            var ixCont = ixGota == 0 ? 1 : 0;
            col[ixGota].Width = GridLength.Auto;
            col[ixCont].Width = GridLength.Star;
            Grid.SetColumn(gotaContenedor, ixGota);
            Grid.SetColumn(contenido, ixCont);

            // The text is aligned toward the badge: it is left-aligned with the badge on the left
            // and right-aligned with the badge on the right.
            contenido.HorizontalTextAlignment = Posición == Posiciones.Izquierda ? TextAlignment.Start : TextAlignment.End;

            // Invalidating raises PaintSurface, which redraws the drop with the current colour and
            // orientation.
            gotaCanvas.InvalidateSurface();
        }

        #region Properties
        /// <summary>
        /// The corner the drop points toward. The value chooses which quadrant PintarGota fills with a
        /// square.
        /// </summary>
        public enum Orientaciones { IzquierdaSuperior, DerechaSuperior, DerechaInferior, IzquierdaInferior }
        public enum Posiciones { Izquierda, Derecha }

        public string Cita
        {
            get { return (string)GetValue(CitaProperty); }
            set { SetValue(CitaProperty, value); }
        }
        public string Contenido
        {
            get { return (string)GetValue(ContenidoProperty); }
            set { SetValue(ContenidoProperty, value); }
        }
        public Orientaciones Orientación
        {
            get { return (Orientaciones)GetValue(OrientaciónProperty); }
            set { SetValue(OrientaciónProperty, value); }
        }
        public Posiciones Posición
        {
            get { return (Posiciones)GetValue(PosiciónProperty); }
            set { SetValue(PosiciónProperty, value); }
        }
        public Color ColorGota
        {
            get { return (Color)GetValue(ColorGotaProperty); }
            set { SetValue(ColorGotaProperty, value); }
        }

        public ICommand TapCommand
        {
            get { return (ICommand)GetValue(TapCommandProperty); }
            set { SetValue(TapCommandProperty, value); }
        }

        public object ParameterCommand
        {
            get { return GetValue(ParameterCommandProperty); }
            set { SetValue(ParameterCommandProperty, value); }
        }
        #endregion Properties

        #region BindableProperty
        /// <summary>
        /// When the citation changes, the new text is copied into the cita label.
        /// </summary>
        public static readonly BindableProperty CitaProperty = BindableProperty.Create(nameof(Cita),
            typeof(string), typeof(ResumenLecturaView), default(string), BindingMode.TwoWay,
            propertyChanged: (bindable, oldValue, newValue) =>
            {
                var resumen = (ResumenLecturaView)bindable;
                resumen.Cita = (string)newValue;
                resumen.cita.Text = resumen.Cita;
            }
        );
        /// <summary>
        /// When the summary changes, the new text is copied into the contenido label.
        /// </summary>
        public static readonly BindableProperty ContenidoProperty = BindableProperty.Create(nameof(Contenido),
            typeof(string), typeof(ResumenLecturaView), default(string), BindingMode.TwoWay,
            propertyChanged: (bindable, oldValue, newValue) =>
            {
                var resumen = (ResumenLecturaView)bindable;
                resumen.Contenido = (string)newValue;
                resumen.contenido.Text = resumen.Contenido;
            }
        );
        /// <summary>
        /// Defaults to DerechaInferior; a change re-runs ConfigurarGota so the pointed corner is
        /// redrawn.
        /// </summary>
        public static readonly BindableProperty OrientaciónProperty = BindableProperty.Create(nameof(Orientación),
            typeof(Orientaciones), typeof(ResumenLecturaView), Orientaciones.DerechaInferior, BindingMode.TwoWay,
            propertyChanged: (bindable, oldValue, newValue) =>
            {
                var resumenLectura = (ResumenLecturaView)bindable;
                resumenLectura.Orientación = (Orientaciones)newValue;
                resumenLectura.ConfigurarGota();
            }
        );
        /// <summary>
        /// Defaults to Izquierda; a change swaps the grid columns and the text alignment through
        /// ConfigurarGota.
        /// </summary>
        public static readonly BindableProperty PosiciónProperty = BindableProperty.Create(nameof(Posición), typeof(Posiciones),
            typeof(ResumenLecturaView), Posiciones.Izquierda, BindingMode.TwoWay,
            propertyChanged: (bindable, oldValue, newValue) =>
            {
                var resumenLectura = (ResumenLecturaView)bindable;
                resumenLectura.Posición = (Posiciones)newValue;
                resumenLectura.ConfigurarGota();
            }
        );
        /// <summary>
        /// Defaults to Color.Accent; a change goes through ConfigurarGota so that its repaint picks
        /// up the new fill colour.
        /// </summary>
        public static readonly BindableProperty ColorGotaProperty = BindableProperty.Create(nameof(ColorGota),
            typeof(Color), typeof(ResumenLecturaView), Color.Accent, BindingMode.TwoWay,
            propertyChanged: (bindable, oldValue, newValue) =>
            {
                var resumen = (ResumenLecturaView)bindable;
                resumen.ColorGota = (Color)newValue;
                resumen.ConfigurarGota();
            }
        );

        /// <summary>
        /// Has no visual effect; Tapped reads the command only when a tap happens.
        /// </summary>
        public static readonly BindableProperty TapCommandProperty = BindableProperty.Create(nameof(TapCommand),
            typeof(ICommand), typeof(ResumenLecturaView), default(ICommand), BindingMode.TwoWay,
            propertyChanged: (bindable, oldValue, newValue) =>
            {
                var resumen = (ResumenLecturaView)bindable;
                resumen.TapCommand = (ICommand)newValue;
            }
        );
        /// <summary>
        /// Passed unchanged to TapCommand.Execute on each tap.
        /// </summary>
        public static readonly BindableProperty ParameterCommandProperty = BindableProperty.Create(nameof(ParameterCommand),
            typeof(object), typeof(ResumenLecturaView), default(object), BindingMode.TwoWay,
            propertyChanged: (bindable, oldValue, newValue) =>
            {
                var resumen = (ResumenLecturaView)bindable;
                resumen.ParameterCommand = newValue;
            }
        );
        #endregion BindableProperty

        /// <summary>
        /// Carries the paint event's image info and canvas into PintarGota.
        /// </summary>
        struct DatosLienzo
        {
            public SkiaSharp.SKImageInfo info;
            public SkiaSharp.SKCanvas canvas;
        }

        /// <summary>
        /// Draws a centred circle plus a square over one quadrant, so one corner of the drop is
        /// pointed. For a 100 by 100 surface, altura is 50, the circle is centred at (50, 50) with
        /// radius 50, and DerechaInferior adds a 50 by 50 square at (50, 50) that squares off the
        /// bottom-right.
        /// </summary>
        void PintarGota(Boolean sombra, ref DatosLienzo lienzo)
        {
            using var pincel = new SkiaSharp.SKPaint();
            if (sombra)
            {
                // Requires the application resources to hold a Color under the key Shadow.
                pincel.Color = ((Color)Application.Current.Resources["Shadow"]).ToSKColor();
                // An outer blur paints only outside the shape's edge, giving a halo of blur radius
                // 7 around the drop.
                using var desenfoque = SkiaSharp.SKMaskFilter.CreateBlur(SkiaSharp.SKBlurStyle.Outer, 7);
                pincel.MaskFilter = desenfoque;
            }
            else
            {
                pincel.Color = ColorGota.ToSKColor();
            }

            // Integer division: a height of 101 gives 50. The value is both the circle's radius
            // and the square's side.
            var altura = lienzo.info.Height / 2;

            lienzo.canvas.DrawCircle(lienzo.info.Width / 2, altura, altura, pincel);

            switch (Orientación)
            {
                case Orientaciones.IzquierdaSuperior:
                    lienzo.canvas.DrawRect(0, 0, altura, altura, pincel);
                    break;
                case Orientaciones.DerechaSuperior:
                    lienzo.canvas.DrawRect(lienzo.info.Width / 2, 0, altura, altura, pincel);
                    break;
                case Orientaciones.DerechaInferior:
                    lienzo.canvas.DrawRect(lienzo.info.Width / 2, lienzo.info.Height / 2, altura, altura, pincel);
                    break;
                case Orientaciones.IzquierdaInferior:
                    lienzo.canvas.DrawRect(0, lienzo.info.Height / 2, altura, altura, pincel);
                    break;
                // Any value outside the four members leaves a plain circle.
                default:
                    break;
            }
        }
    }
}
