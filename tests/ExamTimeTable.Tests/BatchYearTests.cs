/*
 * Checks the page's batch-year settings end to end through Browser, with the sample data reset for
 * each test. The first test lists the UG years, excludes one and saves, then expects only the
 * remaining year to be stored and to be the only one offered in ddlyears. The second test excludes
 * the only year listed and expects the save to be refused, nothing to be stored, and closing the
 * dialog to show pnlvisible again.
 */
using System.Linq;
using Xunit;

namespace ExamTimeTable.Tests
{
    public class BatchYearTests
    {
        [Fact]
        public void AnExcludedYearLeavesTheYearList()
        {
            var page = new Browser().Click("btnbatchset").Set("ddlbatchedu", "UG").PostBack("ddlbatchedu");
            Assert.Equal(new[] { "2024", "2023" }, page.Grid("FpBatchSetting").Skip(1).Select(r => r[0]));
            Assert.All(page.Grid("FpBatchSetting").Skip(1), r => Assert.Equal("Include", r[1]));
            // Sheet row 1 is 2023, as the rows asserted above show, and column 1 holds its Include
            // button. Clicking it leaves 2024 as the only year included, which is what the saved
            // LinkValue checks.
            page.PostBack("FpBatchSetting", "1,1").Click("btnbatchsetsave");
            Assert.Equal("Saved Successfully", page.Text("lblbatcherror"));
            Assert.Equal("2024", Db.Scalar("select LinkValue from New_InsPack_SrignetWH where LinkName='ExamTimeBatchYearSettingsUG'"));
            page.Click("btnbatchsetclose").Click("btnsubject").PostBack("FpSpread1", "3,10");
            Assert.Equal(new[] { "2024" }, page.Options("ddlyears"));
            Assert.False(page.Shows("pnlvisible"));
        }

        [Fact]
        public void SavingWithNoYearIncludedStoresNothing()
        {
            var page = new Browser().Click("btnbatchset");
            Assert.Equal(new[] { "2024" }, page.Grid("FpBatchSetting").Skip(1).Select(r => r[0]));
            // Row 0, column 1 is the Include button of the only year listed. After this click no
            // year is included, as the refusal asserted next shows.
            page.PostBack("FpBatchSetting", "0,1").Click("btnbatchsetsave");
            Assert.Equal("Please Include Atleast One Batch Year", page.Text("lblbatcherror"));
            Assert.Equal("0", Db.Scalar("select count(*) from New_InsPack_SrignetWH where LinkName like 'ExamTimeBatchYear%'"));
            page.Click("btnbatchsetclose");
            Assert.True(page.Shows("pnlvisible"));
            Assert.False(page.Shows("BatchSetPanel"));
        }
    }
}
