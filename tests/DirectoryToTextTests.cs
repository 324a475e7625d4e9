/*
 * Runs the DirectoryToText program in a temporary folder of nested files and checks that the
 * Music.txt it writes lists every file's relative path, in any order.
 */
using System;
using System.IO;
using System.Linq;
using Xunit;

public class DirectoryToTextTests {
    [Fact]
    public void ListsEveryFileUnderItsFolder() {
        // A fresh GUID folder keeps runs apart, and the trailing separator lets paths be built by
        // plain concatenation.
        string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString()) + Path.DirectorySeparatorChar;
        string[] files = { "a.txt", Path.Combine("sub", "b.mp3"), Path.Combine("sub", "deep", "c.mp3") };
        foreach (string file in files) {
            Directory.CreateDirectory(Path.GetDirectoryName(dir + file));
            File.WriteAllText(dir + file, file);
        }
        File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "DirectoryToText.exe"), dir + "DirectoryToText.exe");

        // Setting the new domain's application base to the temp folder makes the copied program
        // run as if started there.
        AppDomain domain = AppDomain.CreateDomain("DirectoryToText", null, new AppDomainSetup { ApplicationBase = dir });
        domain.ExecuteAssembly(dir + "DirectoryToText.exe");
        AppDomain.Unload(domain);

        // The program's own copy and Music.txt also sit in the folder, so both are expected, and
        // sorting ignores listing order.
        string[] expected = files.Concat(new[] { "DirectoryToText.exe", "Music.txt" }).OrderBy(f => f).ToArray();
        Assert.Equal(expected, File.ReadAllLines(dir + "Music.txt").OrderBy(f => f).ToArray());
        Directory.Delete(dir, true);
    }
}
