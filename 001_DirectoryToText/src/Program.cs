/*
 * Writes the relative path of every file under the program's folder and subfolders, one per line,
 * to Music.txt there.
 */
using System;
using System.IO;

namespace DirectoryToText
{
    class Program
    {
        static void Main(string[] args)
        {
            StreamWriter sw = new StreamWriter(AppDomain.CurrentDomain.BaseDirectory + "/Music.txt");
            // Music.txt already exists by now, so the listing includes itself.
            string[] files = Directory.GetFiles(AppDomain.CurrentDomain.BaseDirectory, "*.*", SearchOption.AllDirectories);
            for (int i = 0; i < files.Length; i++)
            {
                sw.WriteLine(files[i].Replace(AppDomain.CurrentDomain.BaseDirectory, ""));
            }
            sw.Flush();
            sw.Close();
        }
    }
}
