/*
 * Serializes a Hero graph into a memory stream with the universal binary writer, reads it back as
 * a new Hero and prints its fields. Then it writes the translatable MenuStrings fields to an XML
 * file twice, the second time after changing play, prints the file, and reads the EN values back
 * into the fields.
 */
using System;
using System.Collections.Generic;
using System.IO;
using DORDAVIO.Serialization.Universal;
using DORDAVIO.Serialization.XML;

// Example of the library: a binary round trip of an object graph, then a language file written,
// read back and merged. Usage: dotnet run --project DORDAVIOSerialization/Example [xml file]
enum Language { EN, RU }

[Serializable]
class Hero
{
    public string name;
    public int level;
    public float power;
    public Language lang;
    public byte[] avatar;
    public Hero[] friends;
    public List<int> scores;
    public Hero mentor;
}

static class MenuStrings
{
    [DORDAVIOXmlTranslatable] public static string play = "Play";
    [DORDAVIOXmlTranslatable] public static string gold = "Gold: {0}";
}

static class Program
{
    static void Main(string[] args)
    {
        var hero = new Hero {
            name = "Arthur", level = 7, power = 12.5f, lang = Language.RU, avatar = new byte[] { 1, 2, 3 },
            friends = new[] { new Hero { name = "Lancelot", level = 5 } }, scores = new List<int> { 10, 20 },
        };
        var stream = new MemoryStream();
        new DORDAVIOUniversalWriter(stream).write(hero);
        Console.WriteLine("binary: " + stream.Length + " bytes");
        // ToArray copies the whole buffer whatever the stream's position, so the reader gets every
        // byte even though writing left the position at the end.
        var copy = new DORDAVIOUniversalReader(stream.ToArray()).read<Hero>();
        // mentor was never set, so it is expected back as null and the ternary keeps the line from
        // throwing.
        Console.WriteLine("read back: {0} level {1} power {2} {3} avatar [{4}] friend {5} scores [{6}] mentor {7}",
            copy.name, copy.level, copy.power, copy.lang, string.Join(",", copy.avatar), copy.friends[0].name,
            string.Join(",", copy.scores), copy.mentor == null ? "null" : copy.mentor.name);

        // The first argument picks the file; without one, a file in the temp folder is used.
        string file = args.Length > 0 ? args[0] : Path.Combine(Path.GetTempPath(), "example_strings.xml");
        // File.Delete does not throw when the file is absent, so each run starts with no file.
        File.Delete(file);
        var writer = new DORDAVIOXmlWriter(typeof(Language), Language.EN);
        writer.Write(typeof(MenuStrings), "MenuStrings");
        writer.Save(file);
        MenuStrings.play = "Start";
        writer = new DORDAVIOXmlWriter(typeof(Language), Language.EN);
        writer.Write(typeof(MenuStrings), "MenuStrings");
        writer.Save(file);
        Console.WriteLine(File.ReadAllText(file));
        // Both fields are blanked so the values printed next can only come from the file.
        MenuStrings.play = MenuStrings.gold = "";
        new DORDAVIOXmlReader(file, "EN").Read(typeof(MenuStrings), "MenuStrings");
        Console.WriteLine("EN: play=\"{0}\" gold=\"{1}\"", MenuStrings.play, MenuStrings.gold);
    }
}
