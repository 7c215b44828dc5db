/*
 * Fills a Xamarin.Forms layout with one LibroDorsoView per Libro. Each view gets a tap recognizer
 * that runs the given command with that Libro as parameter, and an accent color read from the
 * ColorAccent1 to ColorAccent6 application resources in rotation.
 */
namespace MiBiblia.App.Extensions
{
    using MiBiblia.App.CV;
    using MiBiblia.Core.Model;
    using System.Collections.Generic;
    using System.Windows.Input;
    using Xamarin.Forms;

    public static class BibliaCustomCollectionsViews
    {
        public static void CargarLibros(this Layout<View> librosView, IEnumerable<Libro> libros, ICommand abrirCommand)
        {
            short val = 1;
            // The rotation starts at ColorAccent1, and the counter's final value is discarded.
            CargarLibros(librosView, libros, abrirCommand, ref val);
        }
        /// <summary>
        /// The counter is passed by ref so that a caller filling several layouts can carry the
        /// color rotation on from one to the next.
        /// </summary>
        public static void CargarLibros(this Layout<View> librosView, IEnumerable<Libro> libros, ICommand abrirCommand, ref short colorAcentoFinal)
        {
            // Existing children are removed first, so a repeated call replaces the books rather
            // than appending them.
            librosView.Children.Clear();
            foreach (var libro in libros)
            {
                var libroDorsoView = new LibroDorsoView();
                libroDorsoView.GestureRecognizers.Add(new TapGestureRecognizer
                {
                    Command = abrirCommand,
                    CommandParameter = libro
                });
                libroDorsoView.Libro = libro;
                // Keeps the index within 1 to 6. For example, a start value of 5 with three books
                // gives colors 5, 6 and 1 and leaves the counter at 2.
                if (colorAcentoFinal > 6)
                {
                    colorAcentoFinal = 1;
                }
                libroDorsoView.AccentColor = (Color)Application.Current.Resources[$"ColorAccent{colorAcentoFinal}"];                
                librosView.Children.Add(libroDorsoView);
                colorAcentoFinal++;
            }
            
        }

        
    }
}
