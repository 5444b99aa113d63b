/*
 * Covers the main panel's first load and its postback handlers. On open it checks the list
 * contents. It also checks that the month and year lists fill the date boxes, that the holiday
 * count comes from ticked weekdays or a typed list, and that the duration boxes follow the time
 * lists. The first test also opens the settings panel and reads the stored mode row. Each test
 * starts from a new Browser.
 */
using System;
using Xunit;

namespace ExamTimeTable.Tests
{
    public class MainPanelTests
    {
        [Fact]
        public void OpeningThePageFillsItsListsAndStoresTheModeRow()
        {
            var page = new Browser();
            // ddlmmdd holds twelve months, and the start hour list holds twelve hours.
            Assert.Equal(12, page.Options("ddlmmdd").Count);
            Assert.Contains(DateTime.Now.Year.ToString(), page.Options("ddlmdyyyy"));
            Assert.Equal(12, page.Options("ddltheoryStartTimeamHrs").Count);
            Assert.Equal("55", page.Options("ddlpracendtimePmMin")[11]);
            Assert.Equal(new[] { "AM", "PM" }, page.Options("ddlTheoryendtimePmam"));
            Assert.Equal(new[] { "Monday", "Tuesday", "Wednesday", "Thursday", "Friday", "Saturday", "Sunday" }, page.Options("cbl_Holydays"));
            page.Click("btnsetting");
            Assert.Equal(new[] { "B.Sc-Computer Science", "M.Sc-Computer Science" }, page.Options("ddlmd"));
            Assert.Equal(new[] { "PG", "UG" }, page.Options("ddleduc"));
            Assert.Equal(new[] { "1", "3" }, page.Options("dddyr"));
            // After the settings panel opens, a LinkValue of 1 is stored for user 30 and college
            // 13.
            Assert.Equal("1", Db.Scalar("select LinkValue from New_InsPack_SrignetWH where LinkName='ExamTimeGenerateModeSettigs' and user_code='30' and college_code='13'"));
        }

        [Fact]
        public void ChoosingMonthAndYearFillsTheFirstAndLastDay()
        {
            var page = new Browser();
            // Taking the first listed year lets the second postback change the year.
            string year = page.Options("ddlmdyyyy")[0];
            // When only the month has been posted back, the start date uses the current year.
            page.Set("ddlmmdd", "2").PostBack("ddlmmdd");
            Assert.Equal("01-02-" + DateTime.Now.Year, page.Field("txtexamstartdate"));
            page.Set("ddlmdyyyy", year).PostBack("ddlmdyyyy");
            Assert.Equal("01-02-" + year, page.Field("txtexamstartdate"));
            // The finish day is the last day of February in the chosen year, so it is 28 or 29
            // depending on leap years.
            Assert.Equal(DateTime.DaysInMonth(int.Parse(year), 2) + "-02-" + year, page.Field("txtExamFinishDate"));
        }

        [Fact]
        public void TickedWeekDaysAndTypedListsGiveTheHolidayCount()
        {
            var page = new Browser();
            // Two ticked weekdays give a count of 2 after the postback.
            page.Tick("cbl_Holydays$5").Tick("cbl_Holydays$6").PostBack("cbl_Holydays$6");
            Assert.Equal("2", page.Field("txtHolidays"));
            // After the start date posts back, the typed list 1,2,3 counts as three entries rather
            // than the tick count.
            page.Set("txtHolidays", "1,2,3").Set("txtexamstartdate", "04-03-2027").PostBack("txtexamstartdate");
            Assert.Equal("3", page.Field("txtHolidays"));
        }

        [Fact]
        public void TimeListsFillTheDurationOfTheirRowOnly()
        {
            var page = new Browser();
            // With only the start hour chosen, the duration stays empty.
            page.Set("ddltheoryStartTimeamHrs", "10").PostBack("ddltheoryStartTimeamHrs");
            Assert.Equal("", page.Field("txtTheoryDurationam"));
            // A start of 10 and an end of 1 PM give 3:00, and only the theory AM box fills.
            page.Set("ddltheoryendtimeamHrs", "1").Set("ddltheoryendtimeampm", "PM").PostBack("ddltheoryendtimeampm");
            Assert.Equal("3:00", page.Field("txtTheoryDurationam"));
            Assert.Equal("", page.Field("txtTheoryDurationpm"));
            Assert.Equal("", page.Field("txtpracdurationam"));
            // In the practical PM row, a start of 2:30 and an end of 5 PM give 2:30.
            page.Set("ddlpracstarttimePmHrs", "2").Set("ddlpracstarttimePmMin", "30").Set("ddlpracendtimePmHrs", "5").Set("ddlpracendtimePmAm", "PM").PostBack("ddlpracendtimePmHrs");
            Assert.Equal("2:30", page.Field("txtpracdurationpm"));
            // Moving the end hour to 1 clears the box.
            page.Set("ddlpracendtimePmHrs", "1").PostBack("ddlpracendtimePmHrs");
            Assert.Equal("", page.Field("txtpracdurationpm"));
        }
    }
}
