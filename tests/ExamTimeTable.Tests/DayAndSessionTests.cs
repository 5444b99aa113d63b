/*
 * Exercises the day-and-session settings panel. Open types a start and finish date, clicks
 * btnsetting and checks that panel4 replaces pnlvisible, and most tests start from that page. The
 * first test runs OK, cell postbacks, Set, Reset and Back in turn, checking both the grid and the
 * exam_time_holiday table. The other tests cover OK without dates and the lock toggle, whose
 * button text LockText reads from the raw HTML.
 */
using System.Linq;
using Xunit;

namespace ExamTimeTable.Tests
{
    public class DayAndSessionTests
    {
        static Browser Open()
        {
            var page = new Browser();
            page.Set("txtexamstartdate", "04-03-2027").Set("txtExamFinishDate", "08-03-2027").Click("btnsetting");
            Assert.True(page.Shows("panel4"));
            Assert.False(page.Shows("pnlvisible"));
            return page;
        }

        [Fact]
        public void OkListsTheDatesAndSetStoresTheHolidaysThatResetRemoves()
        {
            var page = Open().Click("Button1");
            var grid = page.Grid("FpSpread2");
            Assert.Equal(new[] { "Date", "Day", "FN", "AN" }, grid[0]);
            Assert.Equal(new[] { "04-03-2027", "Thursday", "Exam", "Exam" }, grid[1]);
            // A header row plus one row for each of the five days in the range gives six rows.
            Assert.Equal(6, grid.Count);
            // Cell arguments count data rows from zero below the header, so 1,3 marks the AN cell
            // of grid row 2, while 3,2 and 3,3 mark both sessions of grid row 4, the Sunday.
            page.PostBack("FpSpread2", "1,3").PostBack("FpSpread2", "3,2").PostBack("FpSpread2", "3,3");
            Assert.Equal(new[] { "05-03-2027", "Friday", "Exam", "Holiday" }, page.Grid("FpSpread2")[2]);
            page.Click("Button4");
            // The aggregate is ordered by exam_date, so the AN-only day with status 1 comes before
            // the whole-day entry with status 0.
            Assert.Equal("AN 1|FN,AN 0", Db.Scalar("select string_agg(holiday_desc || ' ' || holiday_status, '|' order by exam_date) from exam_time_holiday"));
            // Rebuilding the grid with OK checks that the Sunday holidays saved by Button4 still
            // show.
            page.Click("Button1");
            Assert.Equal(new[] { "07-03-2027", "Sunday", "Holiday", "Holiday" }, page.Grid("FpSpread2")[4]);
            // Button3 empties the holiday table, and every session in the grid goes back to Exam.
            page.Click("Button3");
            Assert.Equal("0", Db.Scalar("select count(*) from exam_time_holiday"));
            Assert.All(page.Grid("FpSpread2").Skip(1), row => Assert.Equal("Exam", row[2]));
            page.Click("Button5");
            Assert.True(page.Shows("pnlvisible"));
            Assert.False(page.Shows("panel4"));
        }

        [Fact]
        public void OkWithoutDatesSaysSo()
        {
            // Without typed dates, OK shows the message and leaves the grid hidden.
            var page = new Browser().Click("btnsetting").Click("Button1");
            Assert.Equal("Please Enter the Start Date and Finish Date", page.Text("lblmsg"));
            Assert.False(page.Shows("FpSpread2"));
        }

        [Fact]
        public void TheLockButtonTurnsTheDepartmentsLockOver()
        {
            var page = Open();
            // If Field yields null for the button, the ?? falls back to scraping the HTML.
            Assert.Equal("Lock", page.Field("btnCheckTimeTableLockUnlock") ?? LockText(page));
            page.Click("btnCheckTimeTableLockUnlock");
            // Department 38's Uni_Lock is 1 after the first click and 0 after the second.
            Assert.Equal("1", Db.Scalar("select Uni_Lock from special_hr_dept where dept_code='38'"));
            Assert.Equal("Unlock", LockText(page));
            // Switching ddlmd to 63 leaves the button text as Unlock and empties dddyr.
            page.Set("ddlmd", "63").PostBack("ddlmd");
            Assert.Equal("Unlock", LockText(page));
            Assert.Empty(page.Options("dddyr"));
            page.Click("btnCheckTimeTableLockUnlock");
            Assert.Equal("0", Db.Scalar("select Uni_Lock from special_hr_dept where dept_code='38'"));
        }

        /// <summary>
        /// Takes the value attribute of the input whose name ends in btnCheckTimeTableLockUnlock. A
        /// failed match yields an empty string, because Groups[1].Value is empty then.
        /// </summary>
        static string LockText(Browser page)
        {
            return System.Text.RegularExpressions.Regex.Match(page.Html, "name=\"[^\"]*btnCheckTimeTableLockUnlock\" value=\"([^\"]*)\"").Groups[1].Value;
        }
    }
}
