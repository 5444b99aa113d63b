/*
 * Checks timetable generation and saving for one class. ChooseClass runs optional extra SQL and
 * seeds subject priorities and sessions, saves them through the subject panel, and sets the
 * degree, semester and exam year through the settings panel. It then fills in the date range and
 * the student count. Most tests then click btngen. They cover priority ordering with weekday and
 * stored holidays, how saved exams on holiday dates affect the range, the header in each exam date
 * mode, and a missing student count.
 */
using System.Linq;
using Xunit;

namespace ExamTimeTable.Tests
{
    public class GenerateTests
    {
        /// <summary>Chooses the class B.Sc 2023, semester 3, the exam year 2027 and the dates 04-03-2027 (Thursday) to 08-03-2027.</summary>
        static Browser ChooseClass(string students, string sql = "")
        {
            var page = new Browser();
            // The extra SQL runs before the priority updates, so tests can seed holidays or saved
            // exams before any page action.
            Db.Execute(sql + "update subject set priority=1, session='FN' where subject_code='CS303'; update subject set priority=2, session='AN' where subject_code='CS301'; update subject set priority=3, session='FN' where subject_code='CS302'");
            page.Click("btnsubject").PostBack("FpSpread1", "0,10").Set("ddlyears", "2023").PostBack("ddlyears").Click("Button2");
            // Button5 comes after the degree and semester choices, and the exam year postback
            // follows it on the main panel.
            page.Click("btnsetting").Set("ddlmd", "50").Set("dddyr", "3").Click("Button5").Set("ddlmdyyyy", "2027").PostBack("ddlmdyyyy");
            // The student count goes in last, and an empty string drives the no-students test.
            return page.Set("txtexamstartdate", "04-03-2027").Set("txtExamFinishDate", "08-03-2027").Set("txtnoofstudent", students);
        }

        [Fact]
        public void GenerateListsTheSubjectsByPriorityWithHolidaysAndSaveStoresThem()
        {
            // Index 6 of cbl_Holydays is Sunday in the Monday-to-Sunday list, so it is ticked as a
            // weekly holiday before generating.
            var page = ChooseClass("60").Tick("cbl_Holydays$6").PostBack("cbl_Holydays$6").Click("btngen");
            // Keeping only rows whose date column ends in the exam month and year skips the header
            // and any other rows.
            var rows = page.Grid("Fpspread1").Where(r => r.Length > 1 && r[1].EndsWith("-03-2027")).ToList();
            // CS303 (priority 1, FN) and CS301 (priority 2, AN) share the first day.
            Assert.Equal(new[] { "1", "04-03-2027", "Thursday", "B.Sc-Computer Science", "2023", "3", "CS303 - Computer Networks", "CS301 - Data Structures" }, rows[0]);
            // CS302 (priority 3, FN) takes the next day and leaves that day's AN cell empty.
            Assert.Equal(new[] { "CS302 - Operating Systems", "" }, rows[1].Skip(6));
            // Skip(2).Take(1) picks the Day column and Skip(6) picks the two session cells of the
            // fourth dated row, the Sunday.
            Assert.Equal(new[] { "Sunday", "Holiday", "Holiday" }, rows[3].Skip(2).Take(1).Concat(rows[3].Skip(6)));
            // There are five dated rows, one for each day in the range, including the holiday.
            Assert.Equal(5, rows.Count);
            page.Click("btnSave1");
            // Saving writes one row per date, five in all, with end_semester 1.
            Assert.Equal("5", Db.Scalar("select count(*) from exam_timetable where degree_code='50' and batch_year=2023 and current_semester=3 and end_semester=1"));
            // Ordering by date and then by session descending puts FN before AN on the shared
            // first day.
            Assert.Equal("CS303 FN|CS301 AN|CS302 FN|CS304 FN", Db.Scalar("select string_agg(u.subject_code || ' ' || s.session, '|' order by e.exam_date, s.session desc) from exam_timetable e, exam_time_subject s, subject u where e.exam_code=s.exam_code and s.subject_no=u.subject_no"));
        }

        [Fact]
        public void AHolidayOfTheDayAndSessionSettingTakesItsSession()
        {
            // A stored AN holiday on the second day blocks only that session, so CS302 stays in
            // FN.
            var page = ChooseClass("60", "insert into exam_time_holiday values ('2027-03-05', 'AN', 1);").Click("btngen");
            var friday = page.Grid("Fpspread1").Single(r => r.Length > 1 && r[1] == "05-03-2027");
            Assert.Equal(new[] { "CS302 - Operating Systems", "Holiday" }, friday.Skip(6));
        }

        [Fact]
        public void SavedExamsOnHolidaysMustOpenTheRangeOrTheDatesAreAskedAgain()
        {
            // Two saved exams for this class fall on the first and third days of the range.
            string saved = "insert into exam_timetable (exam_date,degree_code,batch_year,current_semester,end_semester) values ('2027-03-04','50',2023,3,1), ('2027-03-06','50',2023,3,1);";
            // A whole-day holiday on the first day, which has a saved exam, still produces all
            // five dated rows.
            var page = ChooseClass("60", saved + "insert into exam_time_holiday values ('2027-03-04', 'FN,AN', 0);").Click("btngen");
            Assert.Equal(5, page.Grid("Fpspread1").Count(r => r.Length > 1 && r[1].EndsWith("-03-2027")));
            // A holiday on the third day instead gives the re-entry message and no timetable grid.
            page = ChooseClass("60", saved + "insert into exam_time_holiday values ('2027-03-06', 'FN,AN', 0);").Click("btngen");
            Assert.Equal("No Exam Holiday With in the Given Dates Please Enter the Dates Again.", page.Text("lblerror"));
            Assert.False(page.Shows("Fpspread1"));
            // OK in the day-and-session panel still lists the header plus five days.
            Assert.Equal(6, page.Click("Button1").Grid("FpSpread2").Count);
        }

        [Fact]
        public void EachExamDateModeLaysOutTheHeader()
        {
            var page = ChooseClass("60");
            foreach (string mode in new[] { "2", "3", "1" })
            {
                // Each mode is posted back before generating, and the radio list must keep the
                // chosen value.
                page.Set("rblExamdateMode", mode).PostBack("rblExamdateMode").Click("btngen");
                Assert.Equal("S.No", page.Grid("Fpspread1")[0][0]);
                Assert.Equal(mode, page.Field("rblExamdateMode"));
                Assert.Contains("Semester", page.Grid("Fpspread1")[0]);
                // In every mode, five dated rows plus one make six.
                Assert.Equal(6, page.Grid("Fpspread1").Count(r => r.Length > 1 && r[1].EndsWith("-03-2027")) + 1);
            }
        }

        [Fact]
        public void NoStudentsAsksForThem()
        {
            // An empty student count stops generation with a message before any grid appears.
            var page = ChooseClass("").Click("btngen");
            Assert.Equal("Please Enter No of Student", page.Text("lblerror"));
            Assert.False(page.Shows("Fpspread1"));
        }
    }
}
