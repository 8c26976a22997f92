/*
 * Checks two serializers. The universal binary writer and reader keep an object graph and tolerate
 * a renamed type or a missing field. The XML writer, reader and merger keep translatable static
 * strings and marked fields. The binary tests treat the written bytes as Latin1 text and swap one
 * type name in it before reading. The language test saves the same static fields to one file
 * several times, so each save merges with what the file already holds.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using DORDAVIO.Serialization.Universal;
using DORDAVIO.Serialization.XML;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Used both as a Node field in the binary round trip and as the language enum given to the XML
    /// writer, with EN as its language.
    /// </summary>
    public enum TestLanguage { EN, RU }

    [Serializable]
    public class Node
    {
        public int number;
        public float weight;
        public string title;
        public TestLanguage lang;
        public byte[] bytes;
        public Node[] children;
        public List<string> tags;
        public Node next;
        public decimal price;
        public object payload;
    }

    public struct Size
    {
        [DORDAVIOXmlSerializable] public int columns;
        [DORDAVIOXmlSerializable] public int rows;
    }

    public class Cell
    {
        [DORDAVIOXmlSerializable] public int size;
        /// <summary>
        /// Derived from size and has no serialization attribute, so only size is written: a size of
        /// 7 reads back as 7, and this then gives 14.
        /// </summary>
        public int width { get { return size * 2; } }
    }

    public class Board
    {
        [DORDAVIOXmlSerializable] public int count;
        [DORDAVIOXmlSerializable] public float scale;
        [DORDAVIOXmlSerializable] public bool open;
        [DORDAVIOXmlSerializable] public Size size;
        [DORDAVIOXmlSerializable] public Cell[] cells;
    }

    /// <summary>
    /// Read back as Item2 after the type name is swapped in the bytes. extra sits between the two
    /// fields that Item2 shares, so the reader has to pass over it to reach title.
    /// </summary>
    [Serializable]
    public class Item1
    {
        public int number;
        public string extra;
        public string title;
    }

    [Serializable]
    public class Item2
    {
        public int number;
        public string title;
    }

    /// <summary>
    /// The XML writer reads these static fields and the XML reader writes back into them, so their
    /// values outlive each test.
    /// </summary>
    public static class TestStrings
    {
        [DORDAVIOXmlTranslatable] public static string hello = "Hello";
        [DORDAVIOXmlTranslatable] public static string count = "{0} items";
    }

    public class SerializationTests
    {
        static byte[] writeBytes(object obj)
        {
            var stream = new MemoryStream();
            new DORDAVIOUniversalWriter(stream).write(obj);
            return stream.ToArray();
        }

        [Fact]
        public void BinaryRoundTripKeepsTheGraph()
        {
            // The graph mixes a null array element, a field left null (next), a decimal and an
            // object-typed field holding a byte array, and the read has to restore each case.
            var node = new Node {
                number = 42, weight = 1.5f, title = "root", lang = TestLanguage.RU, bytes = new byte[] { 9, 8, 7 },
                children = new[] { new Node { number = 1, title = "child" }, null }, tags = new List<string> { "a", "b" },
                price = 2.5m, payload = new byte[] { 6, 5 },
            };
            var copy = new DORDAVIOUniversalReader(writeBytes(node)).read<Node>();
            Assert.Equal(42, copy.number);
            Assert.Equal(1.5f, copy.weight);
            Assert.Equal("root", copy.title);
            Assert.Equal(TestLanguage.RU, copy.lang);
            Assert.Equal(new byte[] { 9, 8, 7 }, copy.bytes);
            Assert.Equal("child", copy.children[0].title);
            Assert.Null(copy.children[1]);
            Assert.Equal(new[] { "a", "b" }, copy.tags);
            Assert.Null(copy.next);
            Assert.Equal(2.5m, copy.price);
            Assert.Equal(new byte[] { 6, 5 }, copy.payload);
        }

        [Fact]
        public void UnknownFieldIsSkippedWithALogAndTheRestReads()
        {
            // written as Item1, read as Item2 (same name length), which has no field "extra"
            var text = System.Text.Encoding.Latin1.GetString(writeBytes(new Item1 { number = 5, extra = "gone", title = "kept" }));
            // Latin1 maps each byte to one char and back, so the trip through text leaves the
            // other bytes as they were. Both names are 11 characters long, so the byte count stays
            // the same.
            var bytes = System.Text.Encoding.Latin1.GetBytes(text.Replace("Tests.Item1", "Tests.Item2"));
            var log = new StringWriter();
            var old = Console.Out;
            // The reader reports the skipped field on standard output. The finally restores the
            // console even if read throws.
            Console.SetOut(log);
            Item2 copy;
            try {
                copy = new DORDAVIOUniversalReader(bytes).read<Item2>();
            } finally {
                Console.SetOut(old);
            }
            Assert.Equal(5, copy.number);
            Assert.Equal("kept", copy.title);
            Assert.Contains("Field \"extra\" in type \"Item2\"", log.ToString());
        }

        [Fact]
        public void UnknownTypeReadsAsNull()
        {
            var text = System.Text.Encoding.Latin1.GetString(writeBytes(new Item1 { number = 5 }));
            // No type Tests.Item9 exists, so the untyped read gives null instead of throwing.
            var bytes = System.Text.Encoding.Latin1.GetBytes(text.Replace("Tests.Item1", "Tests.Item9"));
            Assert.Null(new DORDAVIOUniversalReader(bytes).read());
        }

        /// <summary>
        /// Saves the translatable fields of TestStrings under that name, with EN as the language.
        /// Saving again to the same file merges with what the file holds.
        /// </summary>
        static string saveStrings(string file)
        {
            var writer = new DORDAVIOXmlWriter(typeof(TestLanguage), TestLanguage.EN);
            writer.Write(typeof(TestStrings), "TestStrings");
            writer.Save(file);
            return File.ReadAllText(file);
        }

        [Fact]
        public void LanguageFileIsWrittenReadAndMerged()
        {
            string file = Path.GetTempFileName();
            // GetTempFileName creates an empty file; deleting it means the first save has no file
            // to merge into.
            File.Delete(file);
            TestStrings.hello = "Hello";
            TestStrings.count = "{0} items";
            saveStrings(file);
            TestStrings.hello = "Hi";
            saveStrings(file);
            // Both fields are emptied so the values checked next can only come from the file.
            TestStrings.hello = TestStrings.count = "";
            new DORDAVIOXmlReader(file, "EN").Read(typeof(TestStrings), "TestStrings");
            Assert.Equal("Hi", TestStrings.hello);
            Assert.Equal("{0} items", TestStrings.count);

            // the changed text is marked; a second change of it is a conflict and the file keeps its text
            TestStrings.hello = "Hey";
            saveStrings(file);
            new DORDAVIOXmlReader(file, "EN").Read(typeof(TestStrings), "TestStrings");
            Assert.Equal("Hi", TestStrings.hello);
            File.Delete(file);
        }

        [Fact]
        public void ObjectIsWrittenToXmlAndReadBackFromItsBytes()
        {
            string file = Path.GetTempFileName();
            File.Delete(file);
            var writer = new DORDAVIOXmlWriter();
            writer.Write(new Board { count = 3, scale = 0.5f, open = true, size = new Size { columns = 4, rows = 2 }, cells = new[] { new Cell { size = 7 } } }, "Board");
            writer.Save(file);
            Assert.DoesNotContain(" id=", File.ReadAllText(file));
            // Read fills this existing board in place. Its cells array is given one Cell to match
            // the one written.
            var board = new Board { cells = new[] { new Cell() } };
            new DORDAVIOXmlReader(File.ReadAllBytes(file)).Read(board, "Board");
            File.Delete(file);
            Assert.Equal(3, board.count);
            Assert.Equal(0.5f, board.scale);
            Assert.True(board.open);
            Assert.Equal(4, board.size.columns);
            Assert.Equal(2, board.size.rows);
            Assert.Equal(7, board.cells[0].size);
        }

        [Fact]
        public void MergeReportsConflictOnlyUnderChangedParent()
        {
            var mine = new XmlDocument();
            mine.LoadXml("<ROOT><S><a has_lang='' changed=''><EN>x</EN></a><b has_lang=''><EN>y</EN></b></S></ROOT>");
            var theirs = new XmlDocument();
            theirs.LoadXml("<ROOT><S><a has_lang=''><EN>x2</EN></a><b has_lang=''><EN>y2</EN></b><c has_lang=''><EN>z</EN></c></S></ROOT>");
            var status = DORDAVIOXmlMerger.Merge(mine, theirs);
            // a was changed on both sides with different text, so it is the one conflict and keeps
            // mine's x. b is unmarked in mine, so it counts as a plain change to y2.
            Assert.Equal(DORDAVIOXmlMerger.Status.CONFLICT, status.status);
            Assert.Equal("x", status.enumerateConflicts().Single().mine_text);
            Assert.Equal("y2", status.enumerateChanges().Single().their_text);
            // Applying keeps mine's a, takes y2 for b, adds c, and marks b and c changed, as the
            // expected XML shows.
            status.Apply(true, true);
            Assert.Equal("<ROOT><S><a has_lang=\"\" changed=\"\"><EN>x</EN></a><b has_lang=\"\" changed=\"\"><EN>y2</EN></b><c has_lang=\"\" changed=\"\"><EN>z</EN></c></S></ROOT>", mine.OuterXml);
        }
    }
}
