/*
 * Android side of database access: it turns a database file name into a path under the MyDocuments
 * special folder and opens sqlite-net connections there, either synchronous or asynchronous.
 * Building an instance first prepares the bundled files: it deletes two old named files if they
 * exist and copies two named APK assets into that folder when they are absent. Any exception
 * raised while copying escapes from the constructor.
 */
using SQLite;
using System;

namespace MiBiblia.App.Droid.OS
{
    class BD : MiBiblia.Core.OS.IBD
    {
        public BD()
        {
            PrepararBibliasDefault();
        }

        public SQLiteConnection ObtenerConexionDeBaseDatos(string nombreBD)
        {
            // The true flag is sqlite-net's store-DateTime-as-ticks setting, and it matches the
            // async connection so both use one date format.
            return new SQLiteConnection(ObtieneRutaDeBaseDatos(nombreBD), true);
        }

        public SQLiteAsyncConnection ObtenerConexionDeBaseDatosAsync(string nombreBD)
        {
            return new SQLiteAsyncConnection(ObtieneRutaDeBaseDatos(nombreBD), true);
        }

        public string ObtieneRutaDeBaseDatos(string nombreBD)
        {
            return System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), nombreBD);
        }

        private void PrepararBibliasDefault()
        {
            // Copies only when the target is missing, so an existing file is kept even if the
            // asset under that name has changed.
            void AsegurarAsset(string nombreAsset)
            {
                string sqlite_file = ObtieneRutaDeBaseDatos(nombreAsset);

                if (!System.IO.File.Exists(sqlite_file))
                {
                    try
                    {
                        using (var br = new System.IO.BinaryReader(Android.App.Application.Context.Assets.Open(nombreAsset)))
                        {
                            // The copy is written beside the file and renamed once whole, so a copy
                            // cut short is never taken for the database and is made again next time.
                            using (var bw = new System.IO.BinaryWriter(new System.IO.FileStream(sqlite_file + ".tmp", System.IO.FileMode.Create)))
                            {
                                byte[] buffer = new byte[2048];
                                int len = 0;
                                // Copies in 2048-byte chunks until Read returns 0; a 5000-byte
                                // asset takes reads of 2048, 2048 and 904 bytes.
                                while ((len = br.Read(buffer, 0, buffer.Length)) > 0)
                                {
                                    bw.Write(buffer, 0, len);
                                }
                            }
                        }
                        // FileMode.Create above truncates any .tmp left by an earlier interrupted
                        // copy, so the file moved here is always the complete one.
                        System.IO.File.Move(sqlite_file + ".tmp", sqlite_file);
                    }
                    catch (System.Exception ex)
                    { throw ex; }
                }
            }

            void EliminarArchivoAntiguo(string nombreArchivo)
            {
                string sqlite_file = ObtieneRutaDeBaseDatos(nombreArchivo);

                if (System.IO.File.Exists(sqlite_file))
                {
                    System.IO.File.Delete(sqlite_file);
                }
            }

            // The deletions run before the copies, and a file that is already gone is skipped
            // without error.
            EliminarArchivoAntiguo("ES_Jerusalem_1.bible");
            EliminarArchivoAntiguo("ES_Jerusalem_2.bible");
            AsegurarAsset("ES_Jerusalem_3.bible");
            AsegurarAsset("ES_Jerusalem_1.div");
        }
    }
}
