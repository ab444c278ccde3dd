/*
 * Exercises the file, cast and debug helpers: bytes saved are read back unchanged, an array
 * written with BinaryFormatter is read back through both forms of LoadSerializeFile, and the
 * logging checks compare against the text Logged returns.
 */
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using JalveTor;
using UnityEngine;
using Xunit;
using static Helpers;

public class FileTests
{
    [Fact]
    public void SaveLoadAndDeserialize()
    {
        // A fresh temporary folder makes the first Exists check false on every run, and it is
        // deleted with its contents at the end.
        var dir = Directory.CreateTempSubdirectory().FullName;
        var path = Path.Combine(dir, "bytes.txt");
        Assert.False(SoldanexFile.Exists(path));
        Assert.Contains("Save bytes", Logged(() => SoldanexFile.SaveBytes(path, new byte[] { 1, 2, 250 })));
        Assert.True(SoldanexFile.Exists(path));
        Assert.Equal(new byte[] { 1, 2, 250 }, SoldanexFile.LoadTextFile(path));

        var serialized = Path.Combine(dir, "cells.bin");
        using (var fs = File.Create(serialized))
            new BinaryFormatter().Serialize(fs, new[] { new Veci2(1, 2), new Veci2(3, 4) });
        Assert.Equal(new[] { new Veci2(1, 2), new Veci2(3, 4) }, SoldanexFile.LoadSerializeFile<Veci2[]>(serialized));
        Assert.Equal(new[] { new Veci2(1, 2), new Veci2(3, 4) }, (Veci2[])SoldanexFile.LoadSerializeFile(serialized));
        // Requesting a type that does not match the stored array gives null rather than throwing.
        Assert.Null(SoldanexFile.LoadSerializeFile<string>(serialized));
        Directory.Delete(dir, true);
    }
}

public class CastTests
{
    [Fact]
    public void CheckedAndParse()
    {
        object text = "text";
        Assert.Same(text, SoldanexCast.Checked<string>(text));
        Assert.Null(SoldanexCast.Checked<string>(5));
        Assert.Null(SoldanexCast.Checked<string>(null, 5));
        Assert.Equal(42, SoldanexCast.Parse<int>("42"));
        Assert.Equal(eDirection6.Down, SoldanexCast.Parse<eDirection6>("Down"));

        var cell = Veci2.one;
        // Veci2 cannot be parsed this way: the exception name is logged and cell changes from one
        // to zero, so the call returns the default instead of throwing.
        Assert.Contains("NotSupportedException", Logged(() => cell = SoldanexCast.Parse<Veci2>("1,2")));
        Assert.Equal(Veci2.zero, cell);
    }
}

public class DebugTests
{
    [Fact]
    public void WarningLogAtNameAndDump()
    {
        // Warning logs only when its condition is false, and carriage returns are stripped so the
        // check holds with either line ending.
        Assert.Equal("Warning: x 1\n", Logged(() => SoldanexDebug.Warning(false, "x {0}", 1)).Replace("\r", ""));
        Assert.Equal("", Logged(() => SoldanexDebug.Warning(true, "x {0}", 1)));

        var go = new GameObject("Hero");
        Assert.Equal("hi 2\n", Logged(() => SoldanexDebug.LogAtName(go, "Hero", "hi {0}", 2)).Replace("\r", ""));
        Assert.Equal("", Logged(() => SoldanexDebug.LogAtName(go, "Villain", "hi {0}", 2)));

        // Each element is written as index,value and a space, with null spelled out, after the
        // array's type name.
        Assert.Equal("System.Object[]: 0,a 1,null 2,3 \n", Logged(() => SoldanexDebug.DumpArrayWithIdx(new object[] { "a", null, 3 })).Replace("\r", ""));
    }

    [Fact]
    public void DetailPrintsFullFloats()
    {
        Assert.Equal("(1.25, -0.5)", new Vector2(1.25f, -0.5f).Detail());
        Assert.Equal("(0.125, 2, 3)", new Vector3(0.125f, 2, 3).Detail());
    }
}
