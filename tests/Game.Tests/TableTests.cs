/*
 * For every TableID, checks that the table TableManager built keeps exactly the row ids of its
 * loaded TableDataFile, in the same order.
 */
using System;
using System.Linq;
using Xunit;

public class TableTests
{
    public TableTests()
    {
        GameHarness.Start();
        GameHarness.LoadTables();
    }

    [Fact]
    public void EveryTableHoldsItsRowsKeyedByFirstField()
    {
        foreach (TableID id in Enum.GetValues(typeof(TableID)))
        {
            var file = (TableDataFile)ResourceMgr.LoadAsset((int)id, typeof(TableDataFile), false);
            // The table id is the failure message, naming the table that differs.
            Assert.True(file.IDs.SequenceEqual(TableManager.GetTable((int)id).TableDatas.Keys), id.ToString());
        }
    }
}
