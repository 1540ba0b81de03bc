/*
 * Round-trips the save models AllLevelDat and SectionDat through CmdSerializer in memory. Save
 * writes an object to a byte array, and Load reads one back, either into a new object or into one
 * it is given. The cases check that nested lists survive a round trip, that zero ints still reach
 * the output, that reading into a filled object adds to its lists, and that bytes for a field the
 * model lacks are written back out.
 */
using System.IO;
using Cmd;
using Xunit;

public class CmdSerializerTests
{
    /// <summary>
    /// ToArray copies every byte written, whatever the stream's position is after writing.
    /// </summary>
    static byte[] Save(object obj)
    {
        var stream = new MemoryStream();
        new CmdSerializer().Serialize(stream, obj);
        return stream.ToArray();
    }

    /// <summary>
    /// into is passed to Deserialize as the object to fill; the reuse test expects that same object
    /// back.
    /// </summary>
    static T Load<T>(byte[] bytes, T into = null) where T : class
    {
        return (T)new CmdSerializer().Deserialize(new MemoryStream(bytes), into, typeof(T));
    }

    /// <summary>
    /// Spreads data over both chapters and three list fields, so a round trip checks list contents,
    /// list order and section order together.
    /// </summary>
    static AllLevelDat TwoSections()
    {
        var data = new AllLevelDat { curSection = 1, curLevel = 5010103 };
        var first = new SectionDat { sectionId = 1 };
        first.norLevels.AddRange(new[] { 3, 3, 2 });
        first.getAwards.Add(12);
        var second = new SectionDat { sectionId = 2 };
        second.hardLevels.Add(1);
        data.sections.Add(first);
        data.sections.Add(second);
        return data;
    }

    [Fact]
    public void LevelProgressRoundTrips()
    {
        var back = Load<AllLevelDat>(Save(TwoSections()));

        Assert.Equal(1, back.curSection);
        Assert.Equal(5010103, back.curLevel);
        Assert.Equal(2, back.sections.Count);
        Assert.Equal(new[] { 3, 3, 2 }, back.sections[0].norLevels);
        Assert.Equal(new[] { 12 }, back.sections[0].getAwards);
        Assert.Equal(2, back.sections[1].sectionId);
        Assert.Equal(new[] { 1 }, back.sections[1].hardLevels);
    }

    /// <summary>
    /// Each key byte is the field number times 8 plus wire type 0, so field 1 gives 0x08 and field
    /// 2 gives 0x10, each followed by a zero varint.
    /// </summary>
    [Fact]
    public void RequiredIntsAreWrittenEvenWhenZero()
    {
        // field 1 and field 2, both varint 0: 08 00 10 00
        Assert.Equal(new byte[] { 0x08, 0x00, 0x10, 0x00 }, Save(new AllLevelDat()));
    }

    [Fact]
    public void ReadingIntoAReusedInstanceAppendsSections()
    {
        // Both the reused object and the stream hold two sections, so a count of 4 means the read
        // added to the list rather than replacing it.
        var reused = TwoSections();
        var back = Load(Save(TwoSections()), reused);

        Assert.Same(reused, back);
        Assert.Equal(4, back.sections.Count);
    }

    [Fact]
    public void UnknownFieldSurvivesARoundTrip()
    {
        // a known AllLevelDat followed by field 9 (varint 150), which the model doesn't know
        var withExtra = new MemoryStream();
        withExtra.Write(Save(new AllLevelDat { curSection = 2 }));
        // 0x48 is field 9 with wire type 0 (9 × 8 = 72), and 0x96 0x01 is the varint 0x16 + 1 ×
        // 128 = 150.
        withExtra.Write(new byte[] { 0x48, 0x96, 0x01 });

        var back = Load<AllLevelDat>(withExtra.ToArray());
        var again = Save(back);

        Assert.Equal(2, back.curSection);
        // The last three bytes are compared, so the unknown field is expected to be written after
        // the known ones.
        Assert.Equal(new byte[] { 0x48, 0x96, 0x01 }, again[^3..]);
    }
}
