// Stand-in for an Android device running the app: it starts the [Activity(MainLauncher = true)]
// class as the system would, then reads one command a line from standard input, lets the pending UI
// work finish, and prints the current screen as text. Commands: tap TEXT, type TEXT, enter,
// swipe left|right, back, wait SECONDS, quit. What the app asks of the device (toast, share, clipboard, speech,
// browser, e-mail) is printed by each stand-in as it happens, on lines that begin with "»".
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using Activity = Android.App.Activity;
using ActivityAttribute = Android.App.ActivityAttribute;
using Xamarin.Forms;

namespace Android.Host
{
    /// <summary>
    /// The UI thread: runs posted work in order, and counts the async void methods in flight so
    /// that the host knows when the app has finished reacting to a command.
    /// </summary>
    public class HiloPrincipal : SynchronizationContext
    {
        readonly BlockingCollection<(SendOrPostCallback accion, object estado)> cola = new BlockingCollection<(SendOrPostCallback, object)>();
        readonly Thread hilo = Thread.CurrentThread;
        int enCurso;

        public bool EsActual => Thread.CurrentThread == hilo;

        public override void Post(SendOrPostCallback d, object state) => cola.Add((d, state));

        public override void Send(SendOrPostCallback d, object state)
        {
            if (EsActual)
            {
                d(state);
                return;
            }
            using var hecho = new ManualResetEventSlim();
            Post(s => { try { d(s); } finally { hecho.Set(); } }, state);
            hecho.Wait();
        }

        public override void OperationStarted() => Interlocked.Increment(ref enCurso);

        public override void OperationCompleted() => Interlocked.Decrement(ref enCurso);

        public override SynchronizationContext CreateCopy() => this;

        /// <summary>
        /// Runs the queue until it is empty and no async operation is in flight, or until the time
        /// runs out. An exception of the posted work goes up, as on the phone's main looper.
        /// </summary>
        public void Asentar(TimeSpan maximo)
        {
            var limite = DateTime.UtcNow + maximo;
            while (true)
            {
                var espera = enCurso > 0 ? limite - DateTime.UtcNow : TimeSpan.FromMilliseconds(20);
                if (espera < TimeSpan.Zero || !cola.TryTake(out var trabajo, espera))
                {
                    if (enCurso == 0 || DateTime.UtcNow >= limite)
                        return;
                    continue;
                }
                trabajo.accion(trabajo.estado);
            }
        }
    }

    public static class Anfitrion
    {
        public const double Ancho = 360;
        public const double Alto = 640;

        static HiloPrincipal hilo;
        static Page paginaMostrada;
        static readonly Dictionary<CollectionView, (List<object> datos, List<View> vistas)> elementos =
            new Dictionary<CollectionView, (List<object>, List<View>)>();
        static readonly HashSet<WebView> navegadores = new HashSet<WebView>();

        public static Activity Actividad { get; private set; }

        /// <summary>Starts the app of the given assembly and serves the commands of standard input.</summary>
        public static int Ejecutar(Assembly app)
        {
            Console.OutputEncoding = System.Text.Encoding.UTF8;
            // A phone gives the app a documents folder that exists; here it is $HOME/Documents.
            Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments, Environment.SpecialFolderOption.Create);
            hilo = new HiloPrincipal();
            SynchronizationContext.SetSynchronizationContext(hilo);

            var tipo = app.GetTypes().Single(t => t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true);
            Actividad = (Activity)Activator.CreateInstance(tipo);
            Actividad.Lanzar();
            Mostrar();

            string linea;
            while (!Actividad.IsFinishing && (linea = Console.ReadLine()) != null)
            {
                linea = linea.Trim();
                if (linea.Length == 0)
                    continue;
                if (linea == "quit")
                    break;
                // What came due while the screen was shown, such as the end of speech, runs first.
                hilo.Asentar(TimeSpan.FromSeconds(15));
                Console.WriteLine($"> {linea}");
                Ordenar(linea);
                if (Actividad.IsFinishing)
                {
                    Console.WriteLine("(la aplicación se cerró)");
                    break;
                }
                Mostrar();
            }
            return 0;
        }

        static void Ordenar(string linea)
        {
            var espacio = linea.IndexOf(' ');
            var orden = espacio < 0 ? linea : linea.Substring(0, espacio);
            var argumento = espacio < 0 ? string.Empty : linea.Substring(espacio + 1);
            var pantalla = Trozos(Pantalla()).SelectMany(t => t).ToList();
            switch (orden)
            {
                case "tap":
                    var tocado = pantalla.FirstOrDefault(t => t.texto == argumento)
                        ?? pantalla.FirstOrDefault(t => t.texto.Contains(argumento));
                    if (tocado == null || !Tocar(tocado.elemento))
                        Console.WriteLine($"(nada que tocar: {argumento})");
                    break;
                case "type":
                case "enter":
                    var entrada = pantalla.Select(t => t.elemento).OfType<Entry>().FirstOrDefault();
                    if (entrada == null)
                        Console.WriteLine("(no hay entrada de texto)");
                    else if (orden == "type")
                        entrada.Text = argumento;
                    else
                        entrada.SendCompleted();
                    break;
                case "swipe" when argumento == "left" || argumento == "right":
                    Deslizar(argumento == "left" ? SwipeDirection.Left : SwipeDirection.Right);
                    break;
                case "wait" when int.TryParse(argumento, out var segundos):
                    Thread.Sleep(segundos * 1000);
                    break;
                case "back":
                    if (!Application.Current.MainPage.SendBackButtonPressed())
                        Actividad.OnBackPressed();
                    break;
                default:
                    Console.WriteLine($"(orden desconocida: {linea})");
                    break;
            }
        }

        /// <summary>Fires the nearest tap gesture of the element or of its parents.</summary>
        static bool Tocar(Element elemento)
        {
            for (var e = elemento; e != null; e = e.Parent)
            {
                if (e is Button boton)
                {
                    boton.SendClicked();
                    return true;
                }
                if (e is View vista)
                {
                    var gestos = vista.GestureRecognizers.OfType<TapGestureRecognizer>().ToList();
                    if (gestos.Count > 0)
                    {
                        gestos.ForEach(g => g.SendTapped(vista));
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// A swipe goes to the page's swipe gesture in that direction; without one, a carousel
        /// moves to the next page (left) or the previous one (right).
        /// </summary>
        static void Deslizar(SwipeDirection direccion)
        {
            var pagina = Pantalla();
            var contenido = (pagina as ContentPage)?.Content;
            var gestos = contenido?.GestureRecognizers.OfType<SwipeGestureRecognizer>()
                .Where(g => g.Direction.HasFlag(direccion)).ToList();
            if (gestos?.Count > 0)
            {
                gestos.ForEach(g => g.SendSwiped(contenido, direccion));
                return;
            }
            if (pagina.Parent is CarouselPage carrusel)
            {
                var indice = carrusel.Children.IndexOf((ContentPage)carrusel.CurrentPage) + (direccion == SwipeDirection.Left ? 1 : -1);
                if (indice >= 0 && indice < carrusel.Children.Count)
                    carrusel.CurrentPage = carrusel.Children[indice];
            }
        }

        /// <summary>The page on screen: the top of the navigation stack, or a carousel's current page.</summary>
        static Page Pantalla()
        {
            Page pagina = Application.Current.MainPage;
            while (true)
            {
                switch (pagina)
                {
                    case NavigationPage navegacion:
                        pagina = navegacion.CurrentPage;
                        continue;
                    case CarouselPage carrusel when carrusel.CurrentPage != null:
                        pagina = carrusel.CurrentPage;
                        continue;
                }
                return pagina;
            }
        }

        /// <summary>Lets the work of the last command finish, lays the screen out and prints it.</summary>
        static void Mostrar()
        {
            var raiz = Application.Current.MainPage;
            for (int vuelta = 0; vuelta < 3; vuelta++)
            {
                hilo.Asentar(TimeSpan.FromSeconds(15));
                var superior = raiz is NavigationPage n ? n.CurrentPage : raiz;
                if (superior != paginaMostrada)
                {
                    paginaMostrada?.SendDisappearing();
                    paginaMostrada = superior;
                    superior.SendAppearing();
                    hilo.Asentar(TimeSpan.FromSeconds(15));
                }
                Habilitar(raiz);
                raiz.Layout(new Rectangle(0, 0, Ancho, Alto));
                raiz.ForceLayout();
                Maquetar(raiz);
            }

            var pagina = Pantalla();
            var nombre = pagina.GetType().Name;
            if (pagina.Parent is CarouselPage carrusel)
                nombre = $"{carrusel.GetType().Name} › {nombre} ({carrusel.Children.IndexOf((ContentPage)pagina) + 1}/{carrusel.Children.Count})";
            Console.WriteLine($"──── {nombre} ────");
            var ventana = Actividad.Window;
            var barra = ventana.StatusBarColor;
            var nombreBarra = barra.HasValue ? NombreDeColor(Color.FromUint(unchecked((uint)barra.Value.ToArgb))) : null;
            var oculta = ventana.DecorView.SystemUiVisibility.HasFlag((global::Android.Views.StatusBarVisibility)global::Android.Views.SystemUiFlags.HideNavigation);
            Console.WriteLine($"barra de estado: {barra?.ToString() ?? "-"}{(nombreBarra == null ? string.Empty : $" ({nombreBarra})")}{(oculta ? "; navegación oculta" : string.Empty)}");
            foreach (var trozo in Trozos(pagina))
                Console.WriteLine(string.Join(" ", trozo.Select(t => t.texto)));
        }

        /// <summary>The key of the application's colour resource with this colour, if any.</summary>
        static string NombreDeColor(Color color) =>
            Application.Current.Resources.Where(r => r.Value is Color c && c == color).Select(r => r.Key).FirstOrDefault();

        static IEnumerable<Element> Hijos(Element elemento)
        {
            if (elemento is CollectionView lista)
                return Elementos(lista);
            IEnumerable<Element> hijos = ((IElementController)elemento).LogicalChildren;
            if (elemento is NavigationPage navegacion)
                hijos = hijos.Concat(navegacion.Navigation.NavigationStack).Distinct();
            return hijos;
        }

        /// <summary>What a renderer does for each element: mark it as having its native view.</summary>
        static void Habilitar(Element elemento)
        {
            if (elemento is VisualElement visual && !visual.IsPlatformEnabled)
                visual.IsPlatformEnabled = true;
            if (elemento is WebView web && navegadores.Add(web))
                web.GoBackRequested += (s, e) => Console.WriteLine("» web: atrás");
            foreach (var hijo in Hijos(elemento).ToList())
                Habilitar(hijo);
        }

        /// <summary>
        /// The items of a CollectionView, made from its ItemTemplate as its renderer makes them,
        /// and made again when its items change.
        /// </summary>
        static List<View> Elementos(CollectionView lista)
        {
            var datos = lista.ItemsSource?.Cast<object>().ToList() ?? new List<object>();
            if (elementos.TryGetValue(lista, out var hechos) && hechos.datos.SequenceEqual(datos))
                return hechos.vistas;
            var vistas = new List<View>();
            foreach (var dato in datos)
            {
                var plantilla = lista.ItemTemplate is DataTemplateSelector selector
                    ? selector.SelectTemplate(dato, lista)
                    : lista.ItemTemplate;
                var vista = (View)plantilla.CreateContent();
                vista.BindingContext = dato;
                vista.Parent = lista;
                vistas.Add(vista);
            }
            elementos[lista] = (datos, vistas);
            Habilitar(lista);
            return vistas;
        }

        /// <summary>Stacks each CollectionView's items one under the other, as its renderer would.</summary>
        static void Maquetar(Element elemento)
        {
            if (elemento is CollectionView lista && lista.Width > 0)
            {
                double y = 0;
                foreach (var vista in Elementos(lista))
                {
                    var alto = vista.Measure(lista.Width, double.PositiveInfinity, MeasureFlags.IncludeMargins).Request.Height;
                    vista.Layout(new Rectangle(0, y, lista.Width, alto));
                    y += alto;
                }
            }
            foreach (var hijo in Hijos(elemento).ToList())
                Maquetar(hijo);
        }

        public class Trozo
        {
            public Element elemento;
            public string texto;
        }

        /// <summary>
        /// The screen's lines, each a list of the visible things it shows, in the order of the
        /// page's layout: the things of one grid row, or of a horizontal stack, share a line, from
        /// left to right, when each is a single thing.
        /// </summary>
        static List<List<Trozo>> Trozos(Element elemento)
        {
            var lineas = new List<List<Trozo>>();
            if (elemento is VisualElement visual && !visual.IsVisible)
                return lineas;
            var texto = Texto(elemento);
            if (texto != null)
            {
                if (texto.Length > 0)
                    lineas.Add(new List<Trozo> { new Trozo { elemento = elemento, texto = texto } });
                return lineas;
            }
            var hijos = Hijos(elemento).ToList();
            IEnumerable<IGrouping<int, Element>> grupos;
            if (elemento is Grid)
                grupos = hijos.GroupBy(h => Grid.GetRow(h)).OrderBy(g => g.Key);
            else if (elemento is StackLayout pila && pila.Orientation == StackOrientation.Horizontal)
                grupos = hijos.GroupBy(h => 0);
            else
                grupos = hijos.Select((h, i) => (h, i)).GroupBy(p => p.i, p => p.h);
            foreach (var grupo in grupos)
            {
                var partes = grupo
                    .Select(h => (elemento: h, lineas: Trozos(h)))
                    .Where(p => p.lineas.Count > 0)
                    .ToList();
                if (partes.All(p => p.lineas.Count == 1))
                {
                    if (partes.Count > 0)
                        lineas.Add(partes
                            .OrderBy(p => (p.elemento as VisualElement)?.X ?? 0)
                            .SelectMany(p => p.lineas[0]).ToList());
                }
                else
                    partes.ForEach(p => lineas.AddRange(p.lineas));
            }
            return lineas;
        }

        /// <summary>A label's text: its spans together, or its Text.</summary>
        internal static string TextoDe(Label label) => label.FormattedText != null
            ? string.Concat(label.FormattedText.Spans.Select(s => s.Text))
            : label.Text ?? string.Empty;

        /// <summary>What a leaf shows, or null for a container.</summary>
        static string Texto(Element elemento)
        {
            switch (elemento)
            {
                case Label label:
                    return TextoDe(label);
                case Entry entry:
                    return $"[entrada: {(string.IsNullOrEmpty(entry.Text) ? entry.Placeholder : entry.Text)}]";
                case Image imagen:
                    return $"[{(imagen.Source as FileImageSource)?.File}]";
                case WebView web:
                    return $"[web: {(web.Source as UrlWebViewSource)?.Url}]";
                case Button boton:
                    return $"[{boton.Text}]";
                case BoxView caja:
                    // A narrow bar (a mark, a book's spine) shows as its colour; a background does not.
                    var padre = caja.Parent as VisualElement;
                    return caja.Width > 0 && padre != null && caja.Width <= padre.Width / 5
                        ? $"▌{NombreDeColor(caja.BackgroundColor)}"
                        : string.Empty;
                case View vista when vista.GetType().Name == "SKCanvasView":
                    return "●";
                case ActivityIndicator _:
                    return string.Empty;
                default:
                    return null;
            }
        }
    }
}
